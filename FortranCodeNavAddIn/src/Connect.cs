/*
 * Loads Fortran code navigation into the editor host and forwards the host's command traffic to a
 * single VisualStudioIDE instance. The host calls OnConnection, which builds the navigation core
 * around that instance and the assembly version, then connects the instance to the host objects.
 * QueryStatus and Exec pass command names to the same instance. The other lifecycle callbacks do
 * nothing.
 */
using System;
using FortranCodeNavCore;
using VSIntegration;

namespace FortranCodeNavAddIn
{
    public class Connect : Extensibility.IDTExtensibility2, EnvDTE.IDTCommandTarget
    {
        private EnvDTE80.DTE2 _applicationObject;
        private EnvDTE.AddIn _addInInstance;
        private FortranCodeNavCore.FortranCodeNavCore fortranCodeNav;
        /// <summary>
        /// Holds the class's full type name, "FortranCodeNavAddIn.Connect", which is passed to the
        /// integration as the command prefix.
        /// </summary>
        readonly string AddInCommandPrefix;
        /// <summary>
        /// Created with the Connect object, so one instance exists before OnConnection and is
        /// shared by the core and the command callbacks.
        /// </summary>
        readonly VisualStudioIDE vsIntegration = new VisualStudioIDE();

        public Connect()
        {
            AddInCommandPrefix = this.GetType().FullName;
        }

        /// Implements the OnConnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being loaded.
        public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            _applicationObject = (EnvDTE80.DTE2)application;
            _addInInstance = (EnvDTE.AddIn)addInInst;
            // Reads the version from the add-in assembly's metadata, not from the host.
            var version = GetType().Assembly.GetName().Version;
            fortranCodeNav = new FortranCodeNavCore.FortranCodeNavCore(vsIntegration, version);
            // Runs after the core is built, so the core holds the integration before it is
            // connected.
            vsIntegration.OnConnect(_applicationObject, _addInInstance, AddInCommandPrefix);
        }

        /// Implements the OnDisconnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being unloaded.
        public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref Array custom) { }
        
        /// Implements the OnAddInsUpdate method of the IDTExtensibility2 interface. Receives notification when the collection of Add-ins has changed.
        public void OnAddInsUpdate(ref Array custom) { }
        
        /// Implements the OnStartupComplete method of the IDTExtensibility2 interface. Receives notification that the host application has completed loading.
        public void OnStartupComplete(ref Array custom) { }

        /// Implements the OnBeginShutdown method of the IDTExtensibility2 interface. Receives notification that the host application is being unloaded.
        public void OnBeginShutdown(ref Array custom) { }

        /// Implements the QueryStatus method of the IDTCommandTarget interface. This is called when the command's availability is updated
        public void QueryStatus(string CmdName, EnvDTE.vsCommandStatusTextWanted NeededText, ref EnvDTE.vsCommandStatus StatusOption, ref object CommandText)
        {
            // Only the name and status are forwarded, so NeededText is ignored and CommandText
            // stays unchanged.
            vsIntegration.OnQueryStatus(CmdName, ref StatusOption);
        }

        /// Implements the Exec method of the IDTCommandTarget interface. This is called when the command is invoked.
        public void Exec(string CmdName, EnvDTE.vsCommandExecOption ExecuteOption, ref object VariantIn, ref object VariantOut, ref bool Handled)
        {
            // Handled is never set here, so it keeps the value the host passed in.
            vsIntegration.OnExec(CmdName);    
        }
    }
}
