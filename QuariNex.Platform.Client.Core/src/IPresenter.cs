/*
 * The presenter side of an MVP triple, linked to a view, a model and a frame. Its lifecycle hooks
 * OnInit, LoadData, OnLoad and OnUnload each return a success flag.
 */
using QuariNex.Platform.Core;

namespace QuariNex.Platform.Client.Core
{
  public interface IPresenter
  {
    IViewMvp View { get; set; }
    IModel Model { get; set; }
    IFrame Frame { get; set; }

    bool OnInit();
    bool LoadData();
    bool OnLoad();
    bool OnUnload();

    void Initialize(IFrame frame);
    /// <summary>
    /// The four switches cover one mediator subscription kind each: save, create, delete and
    /// update.
    /// </summary>
    bool IsSaveSubscriptionEnabled { get; set; }
    bool IsCreateSubscriptionEnabled { get; set; }
    bool IsDeleteSubscriptionEnabled { get; set; }
    bool IsUpdatedSubscriptionEnabled { get; set; }

    /// <summary>
    /// Indicate where presenter has domain-oriented operation functionality
    /// </summary>
    bool IsDomainSpecific { get; set; }
  }
}
