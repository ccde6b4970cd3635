/*
 * Handles the add-in's settings ribbon button. On load the button is turned off when the plug-in
 * is not operative, and the group label is taken from the resource strings. A click shows an error
 * if no configuration template is loaded. Otherwise it fetches the version text once and then
 * opens the configuration window modally.
 */
using System;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;
using MetaCleanForOutlook.Utils;
using System.Windows.Forms;
using System.Management;

namespace MetaCleanForOutlook
{
    public partial class Ribbon1
    {

        private void Ribbon1_Load(object sender, RibbonUIEventArgs e)
        {
            if (!Globals.ThisAddIn.isPlugInOperativo) configMetaClean.Enabled = false;
            group1.Label = ThisAddIn.res_mananager.GetString("BotonConfiguracion");
        }

        private void configMetaClean_Click(object sender, RibbonControlEventArgs e)
        {
            // With no template, the message depends on isPlugInOperativo: a subscription-renewal
            // notice if not operative, otherwise file-not-found with "XXX" replaced by the
            // template config path.
            if(ThisAddIn.plantillaConfiguracion == null)
            {
                if (!Globals.ThisAddIn.isPlugInOperativo)
                {
                    System.Windows.Forms.MessageBox.Show(ThisAddIn.res_mananager.GetString("RenovacionSuscripcion"), ThisAddIn.res_mananager.GetString("ConfiguracionGuardadaOK_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(ThisAddIn.res_mananager.GetString("FileNotFound").Replace("XXX", ThisAddIn.metadataTemplateConfigFile), ThisAddIn.res_mananager.GetString("ConfiguracionGuardadaOK_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            } 
            else
            {
                // An empty versionLicencia means the version has not been read yet; it is read
                // once and cached in the static field. Text without "trial" in any case turns the
                // buy label into an update button.
                if(ThisAddIn.versionLicencia.Length == 0)
                {
                    ThisAddIn.versionLicencia = Globals.ThisAddIn.MetaCleanVersion();
                    Globals.ThisAddIn.formularioConfiguracion.Text = ThisAddIn.versionLicencia;
                    if (!ThisAddIn.versionLicencia.ToLower().Contains("trial"))
                    {
                        Globals.ThisAddIn.formularioConfiguracion.labelComprar.Image = global::MetaCleanForOutlook.Properties.Resources.update;
                        Globals.ThisAddIn.formularioConfiguracion.labelComprar.Text = ThisAddIn.res_mananager.GetString("BotonActualizar");
                    }
                }
                Globals.ThisAddIn.formularioConfiguracion.aplicaConfiguracionVentana();
                Globals.ThisAddIn.formularioConfiguracion.ShowDialog();
            }
        }
    }
}
