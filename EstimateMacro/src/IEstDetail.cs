using System;

namespace EstimateMacro
{
	/// <summary>
	/// The public interface of estimate detail.
	/// </summary>
	
	public interface IEstDetail
	{	
		bool IsLabor{ get; }
		bool IsMaterial{ get; }
		bool IsPlant{ get; }		
		// Type should be MasterDetail or DisplayDetail
		string Type { get; }
		double Quantity { get; set; }
		double UnitRate { get; set; }
		// The ID's of the original properties
		// For Masterdetail they refer to the type id
		// For Displaydetail the referring real
		// properties ID
		string ID { get; }
		string Name { get; }
	}
}
