using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Core;
using QuariNex.Services.Platform.ServiceDomain;

namespace QuariNex.Services.Platform.Client.Logic
{
    /// <summary>
    /// Provides process steps and their screen layouts through the process-step commands.
    /// </summary>
    [Export("Client", typeof(IScreenSettingsProvider))]
    public class ScreenSettingsProvider : IScreenSettingsProvider
    {
        public IList<IProcessstepData> GetProcessStepsByModuleId(int moduleId)
        {
            var command = new GetProcessStepsByModuleIdCommand(moduleId);
            ClientEnvironment.Instance.CommandProcessor.Execute(command);
            return command.ProcessStepDataList == null ? new List<IProcessstepData>() : command.ProcessStepDataList.Cast<IProcessstepData>().ToList();
        }

        public void UpdateProcessSteps(IList<IProcessstepData> processSteps)
        {
            var items = processSteps.Cast<ProcessStepData>().ToList();
            var command = new UpdateProcessStepsCommand(items);
            if (ClientEnvironment.Instance.CommandProcessor.Execute(command) && command.ProcessStepDataList != null)
            {
                // the server answers the kept steps in the order sent, with their ids and versions
                var kept = items.Where(item => !item.IsDelete).ToList();
                for (int i = 0; i < kept.Count && i < command.ProcessStepDataList.Count; i++)
                {
                    kept[i].Assign(command.ProcessStepDataList[i]);
                }
            }
        }

        public IProcessstepData GetNewProcessStepData()
        {
            return new ProcessStepData { IsNew = true };
        }

        public IList<IProcessstepLayoutData> GetProcessStepLayoutByProcessStepId(int processStepId, int userId)
        {
            var command = new GetProcessStepLayoutByProcessStepIdCommand(processStepId, userId);
            ClientEnvironment.Instance.CommandProcessor.Execute(command);
            return command.ProcessStepLayoutDataList == null ? new List<IProcessstepLayoutData>() : command.ProcessStepLayoutDataList.Cast<IProcessstepLayoutData>().ToList();
        }

        public void UpdateProcessStepLayout(IProcessstepLayoutData processStepLayout)
        {
            var item = processStepLayout as ProcessStepLayoutData;
            var command = new UpdateProcessStepLayoutsCommand(item);
            if (ClientEnvironment.Instance.CommandProcessor.Execute(command))
            {
                var stored = command.ProcessStepLayoutData;
                if (stored != null)
                {
                    item.ID = stored.ID;
                    item.VersionInfoData = stored.VersionInfoData;
                    item.Data = stored.Data;
                    item.IsNew = stored.IsNew;
                    item.IsDirty = stored.IsDirty;
                }
                else if (item != null)
                {
                    // deleted on the server: nothing of it is pending any more
                    item.IsDelete = false;
                }
            }
        }

        public IProcessstepLayoutData GetNewProcessStepLayoutData()
        {
            return new ProcessStepLayoutData
            {
                IsNew = true,
                VersionInfoData = new VersionInfoData(),
                Data = new BlobData { Data = new byte[0], VersionInfoData = new VersionInfoData(), ModificationInfoData = new ModificationInfoData() }
            };
        }
    }
}
