/*
 * Installer class, picked up by installer tooling through RunInstallerAttribute, that at the
 * commit step reads SOURCEDIR and TARGETDIR from the install context and passes them to ClsUpdate
 * to copy the update files.
 */
using System;
using System.Collections;
using System.Configuration.Install;

namespace AutoUpgradeInstaller
{
    [System.ComponentModel.RunInstallerAttribute(true)]
    public class UpgradeInstaller : Installer
    {
        private System.ComponentModel.IContainer components = null;

        public UpgradeInstaller()
        {
            InitializeComponent();
        }

        protected override void OnBeforeInstall(IDictionary savedState)
        {
            base.OnBeforeInstall(savedState);
        }
        protected override void OnCommitting(IDictionary savedState)
        {
            // Both values are trimmed of surrounding whitespace before they are used as directory
            // paths.
            String vSourceDir = Context.Parameters["SOURCEDIR"].Trim();
            String vTargetDir = Context.Parameters["TARGETDIR"].Trim();

            ClsUpdate.SetUpdateFile(vSourceDir, vTargetDir);

            // The files are copied before the base commit logic runs.
            base.OnCommitting(savedState);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

    }
}
