using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Win32;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Logic;
using QuariNex.Platform.Localization.Properties;
using System.Configuration;

namespace QuariNex.Platform.Client.ViewModels
{
    public class UpdateModulesViewModel : UpdateGridViewModelBase
    {
        private string _installationPath;
        private string _updateInstallationPath;
        private string _acceptableVersionPrefix;
        private string _productVersion;
        private string _productTitle;
        private string _productUpdateVersion;

        private RelayCommand _installPackageCommand;
        private RelayCommand<UpdateModulesItemViewModel> _removePackageCommand;
        private RelayCommand<UpdateModulesItemViewModel> _enableDisablePackageCommand;
        private RelayCommand _openReleaseNotesCommand;

        public UpdateModulesViewModel()
        {
            InitializeProductInfo();

            // Load module configuration
            ModuleLoader.Instance.LoadModule(ConfigurationManager.AppSettings["ProviderModule"] ?? "iTWO.Common", null).Wait();

            // Configure loading paths
            IConfigurationsItemProvider provider = ClientEnvironment.Instance.CompositionContainer.GetExportedValueOrDefault<IConfigurationsItemProvider>();
            IConfigurationsItem configurationsItem = provider != null ? provider.ConfigurationsItem : null;

            if (!string.IsNullOrEmpty(_productVersion))
            {
                int firstDot = _productVersion.IndexOf('.');
                int secondDot = -1;

                if (firstDot > 0)
                {
                    secondDot = _productVersion.IndexOf('.', firstDot + 1);
                }

                if (secondDot > 0)
                {
                    _acceptableVersionPrefix = _productVersion.Substring(0, secondDot + 1);
                }
            }

            if (configurationsItem != null)
            {
                _updateInstallationPath = configurationsItem.UpdatesRootDirectory;
                _installationPath = configurationsItem.iTWOBasicProgDirectory;
            }

            if (string.IsNullOrEmpty(_updateInstallationPath))
            {
                // Use default directory

                var assemblyFile = new FileInfo(Assembly.GetExecutingAssembly().Location);
                _updateInstallationPath = Path.Combine(assemblyFile.DirectoryName, "..\\Updates");

                try
                {
                    // Create Updates directory
                    DirectoryInfo dir = new DirectoryInfo(_updateInstallationPath);

                    if (!dir.Exists)
                    {
                        dir.Create();
                    }
                }
                catch (Exception){}
            }

            if (string.IsNullOrEmpty(_installationPath))
            {
                _installationPath = AppDomain.CurrentDomain.BaseDirectory;
            }

            DirectoryInfo updateDir = new DirectoryInfo(_updateInstallationPath);

            try
            {
                // Create Updates directory
                if (!updateDir.Exists)
                {
                    updateDir.Create();
                }
            }
            catch (Exception){}

            ItemsSource = new ItemsSource<UpdateModulesItemViewModel>();
        }

        private void InitializeProductInfo()
        {
            _productVersion = string.Empty;
            _productTitle = string.Empty;
            _productUpdateVersion = string.Empty;

            string filename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.cfg");
            if (!File.Exists(filename))
            {
                filename = Path.Combine(Environment.CurrentDirectory, "config.cfg");
            }

            if (File.Exists(filename))
            {
                // read metadata from config.cfg
                try
                {
                    var lines = File.ReadAllLines(filename);
                    bool isProductSection = false;

                    foreach (var line in lines)
                    {
                        if (line.Length > 0 && line[0] == '[')
                        {
                            isProductSection = line == "[ProductInfo]";
                        }
                        else if (isProductSection)
                        {
                            string[] components = line.Split(new char[] { '=' });

                            if (components.Length == 2)
                            {
                                switch (components[0])
                                {
                                    case "Name":
                                        _productTitle = components[1];
                                        break;

                                    case "Version":
                                        _productVersion = components[1];
                                        break;

                                    case "UpdateVersion":
                                        _productUpdateVersion = components[1];
                                        break;
                                }
                            }
                        }
                    }
                }
                catch { }
            }
            else
            {
                // Get information from iTWO.Exe
                string WinMainFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "iTWO.Exe");
                if (File.Exists(WinMainFile))
                {
                    var info = System.Diagnostics.FileVersionInfo.GetVersionInfo(WinMainFile);
                    _productTitle = info.ProductName;
                    _productVersion = info.ProductVersion;
                }
                else
                {
                    // Get information from configuration
                    _productTitle = ClientEnvironment.Instance.ProductConfigName;
                }
            }
        }

        public override void Refresh()
        {
            IsLoading = true;

            try
            {
                DiscardData();

                DirectoryInfo dir = new DirectoryInfo(_updateInstallationPath);

                if (dir.Exists)
                {
                    foreach (var subdir in dir.EnumerateDirectories("*.*").OrderBy(p => p.Name))
                    {
                        var item = UpdateModuleItem.GetUpdateModuleItem(subdir.FullName);

                        if (item == null)
                        {
                            continue;
                        }

                        var itemViewModel = new UpdateModulesItemViewModel(item);
                        DispatcherHelper.CheckInvokeOnUI(() => { ((IList)ItemsSource).Add(itemViewModel); });
                    }

                    if (((ICollection)ItemsSource).Count > 0)
                    {
                        DispatcherHelper.CheckInvokeOnUI(() => { CurrentItem = ((IList)ItemsSource)[0] as ISourceItem; });
                    }
                }
            }
            catch (Exception e)
            {
                ShowException(e);
            }
            finally
            {
                IsLoading = false;
            }
        }

        public string UpdateInstallationPath
        {
            get { return _updateInstallationPath; }
        }

        #region InstallPackageCommand

        public virtual IRelayCommand InstallPackageCommand
        {
            get
            {
                return _installPackageCommand ?? (_installPackageCommand = new RelayCommand(() =>
                {
                    InstallPackage();
                },
                () =>
                {
                    return CanInstallPackage();
                }));
            }
        }

        private void InstallPackage()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = true;
            dialog.Filter = Resources.UpdateModulesDlg_FileFilter;
            dialog.FileOk += OnCheckFileOnInstall;

            bool? result = dialog.ShowDialog();

            if (result.HasValue && result.Value)
            {
                IsLoading = true;
                Task.Factory.StartNew(() => InstallTask(dialog.FileNames)).ContinueWith(task =>
                {
                    IsLoading = false;
                });
            }
        }

        private void InstallTask(string[] filenames)
        {
            foreach (string filename in filenames)
            {
                FileInfo currFileInfo = new FileInfo(filename);

                var item = UpdateModuleItem.GetUpdateModuleItemFromPackage(filename);

                try
                {
                    if (item != null)
                    {
                        string targetPath = Path.Combine(UpdateInstallationPath, item.Name + "." + item.Build);

                        DirectoryInfo dir = new DirectoryInfo(targetPath);
                        if (dir.Exists)
                        {
                            string message = string.Format(Resources.UpdateModulesDlg_OverwriteMsg, dir.Name, currFileInfo.Name);
                            var answer = ShowMessagesBox(message, DialogTypes.Question, DialogButtons.YesNoCancel);
                            if (answer == DialogResult.No)
                            {
                                continue;
                            }
                            if (answer != DialogResult.Yes)
                            {
                                break;
                            }

                            try
                            {
                                dir.Delete(true);

                                ItemsSource<UpdateModulesItemViewModel> list = ItemsSource as ItemsSource<UpdateModulesItemViewModel>;
                                var oldItemModel = list.Where(m => m.Path == targetPath).FirstOrDefault();

                                if (oldItemModel != null)
                                {
                                    DispatcherHelper.CheckInvokeOnUI(() => { ((IList)ItemsSource).Remove(oldItemModel); });
                                }
                            }
                            catch (Exception e)
                            {
                                ShowException(e);
                            }
                        }

                        try
                        {
                            item.InstallTo(UpdateInstallationPath);

                            // move config files to module directory
                            item = UpdateModuleItem.GetUpdateModuleItem(targetPath);

                            if (Directory.Exists(Path.Combine(item.Path, @"bin\")))
                            {
                                DirectoryInfo configSource = new DirectoryInfo(Path.Combine(_installationPath, @"Configuration\"));

                                if (configSource.Exists)
                                {
                                    string configTarget = Path.Combine(item.Path, @"bin\Configuration");
                                    if (!Directory.Exists(configTarget))
                                    {
                                        Directory.CreateDirectory(configTarget);
                                    }

                                    // copy all needed configuration
                                    foreach (FileInfo file in configSource.GetFiles())
                                    {
                                        file.CopyTo(Path.Combine(configTarget, file.Name), true);
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            ShowException(e);
                        }

                        if (item != null)
                        {
                            ItemsSource<UpdateModulesItemViewModel> list = ItemsSource as ItemsSource<UpdateModulesItemViewModel>;

                            foreach (var oldModel in list.Where(m => m.Product == item.Product && m.Name == item.Name))
                            {
                                oldModel.Enabled = false;
                                oldModel.UpdateXmlFile();
                            }

                            item.Enabled = true;
                            item.DateInstalled = DateTime.Now;
                            item.UpdateXmlFile();

                            var newUpdateModulesItemViewModel = new UpdateModulesItemViewModel(item);
                            DispatcherHelper.CheckInvokeOnUI(() => { ((IList)ItemsSource).Add(newUpdateModulesItemViewModel); });

                            CurrentItem = newUpdateModulesItemViewModel;
                        }
                    }
                }
                catch (Exception e)
                {
                    ShowException(e);
                }
            }
        }

        private void OnCheckFileOnInstall(object sender, CancelEventArgs e)
        {
            var dialog = sender as OpenFileDialog;

            if (dialog != null)
            {
                foreach (var currFileName in dialog.FileNames)
                {
                    e.Cancel = !UpdateModuleItem.IsValidPackage(currFileName, _acceptableVersionPrefix);
                    if( e.Cancel ) return;
                }
            }
        }
        private bool CanInstallPackage()
        {
            bool result = false;

            try
            {
                result = UpdateModuleItem.CanInstallPackage(UpdateInstallationPath);
            }
            catch (Exception e)
            {
                ShowException(e);
            }

            return result;
        }

        #endregion

        #region RemovePackageCommand

        public virtual IRelayCommand RemovePackageCommand
        {
            get
            {
                return _removePackageCommand ?? (_removePackageCommand = new RelayCommand<UpdateModulesItemViewModel>((item) =>
                {
                    RemovePackage(item);
                },
                (item) =>
                {
                    return CanRemovePackage(item) ;
                }));
            }
        }

        private void RemovePackage(UpdateModulesItemViewModel item)
        {
            if (item != null)
            {
                try
                {
                    item.RemoveUpdate();

                    ((IList)ItemsSource).Remove(item);
                }
                catch (Exception e)
                {
                    ShowException(e);
                }
            }
        }

        private bool CanRemovePackage(UpdateModulesItemViewModel item)
        {
            bool result = false;

            if (item != null)
            {
                try
                {
                    result = item.CanRemoveUpdate();
                }
                catch (Exception e)
                {
                    ShowException(e);
                }
            }
            return result;
        }

        #endregion

        #region EnableDisablePackageCommand

        public virtual IRelayCommand EnableDisablePackageCommand
        {
            get
            {
                return _enableDisablePackageCommand ?? (_enableDisablePackageCommand = new RelayCommand<UpdateModulesItemViewModel>((item) =>
                {
                    EnableDisablePackage(item);
                },
                (item) =>
                {
                    return CanEnableDisablePackage(item);
                }));
            }
        }

        private void EnableDisablePackage(UpdateModulesItemViewModel item)
        {
            if (item != null)
            {
                try
                {
                    bool enabled = !item.Enabled;

                    if (enabled)
                    {
                        var list = ItemsSource as ItemsSource<UpdateModulesItemViewModel>;

                        foreach (var oldModel in list.Where(m => m.Product == item.Product && m.Name == item.Name))
                        {
                            oldModel.Enabled = false;
                            oldModel.UpdateXmlFile();
                        }
                    }

                    item.Enabled = enabled;
                    item.UpdateXmlFile();
                }
                catch (Exception e)
                {
                    ShowException(e);
                }
            }
        }

        private bool CanEnableDisablePackage(UpdateModulesItemViewModel item)
        {
            bool result = false;

            if (item != null)
            {
                try
                {
                    result = item.CanRemoveUpdate();
                }
                catch (Exception e)
                {
                    ShowException(e);
                }
            }
            return result;
        }

        #endregion

        #region OpenReleaseNotesCommand

        public virtual IRelayCommand OpenReleaseNotesCommand
        {
            get
            {
                return _openReleaseNotesCommand ?? (_openReleaseNotesCommand = new RelayCommand(() =>
                {
                    OpenReleaseNotes();
                },
                () =>
                {
                    return CanOpenReleaseNotes();
                }));
            }
        }

        private void OpenReleaseNotes()
        {
            UpdateModulesItemViewModel item = CurrentItem as UpdateModulesItemViewModel;

            if (item != null)
            {
                try
                {
                    item.OpenReleaseNotes();
                }
                catch (Exception e)
                {
                    ShowException(e);
                }
            }
        }

        private bool CanOpenReleaseNotes()
        {
            bool result = false;

            UpdateModulesItemViewModel item = CurrentItem as UpdateModulesItemViewModel;

            if (item != null)
            {
                try
                {
                    result = !string.IsNullOrEmpty(item.ReleaseNotesPath);
                }
                catch (Exception e)
                {
                    ShowException(e);
                }
            }
            return result;
        }
        #endregion
    }
}
