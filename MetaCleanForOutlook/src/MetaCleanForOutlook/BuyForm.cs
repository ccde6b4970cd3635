/*
 * Activates a license by running MetaCleanMail.exe from ThisAddIn.rootPathAppCore and reading what
 * it writes to standard output. cargaMetaCleanID runs it with -MetaCleanID and returns that
 * output; registraMetaCleanID runs it with -activate and the entered code. Both run a Worker's
 * DoWork on another thread while the process output is read, then request a stop and join it. A
 * successful activation changes the add-in's configuration form: its title, its ON radio button
 * and a MetaCleanPower custom property.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace MetaCleanForOutlook
{
    public partial class BuyForm : Form
    {

        /// <summary>
        /// With ControlBox off there is no title-bar close button, so the Exit label's handler is
        /// the form's own way to close it.
        /// </summary>
        public BuyForm()
        {
            InitializeComponent();

            this.FormBorderStyle = FormBorderStyle.FixedSingle;     // the form can not be resized
            this.MaximizeBox = false;                               // turn off maximize button
            this.MinimizeBox = false;                               // turn off mimimize button
            this.ControlBox = false;                                // turn off close button
        }

        private void labelActivate_Click(object sender, EventArgs e)
        {

            this.registraMetaCleanID();

        } // labelActivate_Click

        /// <summary>
        /// Blocks the caller until the external process ends, because ReadToEnd returns only once
        /// the process closes its output stream.
        /// </summary>
        public string cargaMetaCleanID()
        {

            ProcessStartInfo psi = new ProcessStartInfo
            {
                FileName = ThisAddIn.rootPathAppCore + "\\MetaCleanMail.exe",
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                Arguments = $"-MetaCleanID"
            };


            Worker workerObject = new Worker("Loading MetaClean ID, please wait ...");
            Thread workerThread = new Thread(workerObject.DoWork);

            // Start the worker thread.
            workerThread.Start();
            while (!workerThread.IsAlive) ;

            // Busco MetaCleanID
            string metaCleanID = Process.Start(psi).StandardOutput.ReadToEnd();

            // The stop is requested only after ReadToEnd returns, so the Worker runs exactly as
            // long as the process; Join then waits for it to finish before the result is returned.
            workerObject.RequestStop();
            // Wait until the worker finishes
            workerThread.Join();

            return metaCleanID;

        } // cargaMetaCleanID

        public bool registraMetaCleanID()
        {
            string activationCode = this.textBoxActivationCode.Text.Trim();
            // Codes shorter than five characters after trimming are rejected before any process
            // starts; for example "  ab12 " trims to "ab12", length 4, so false is returned.
            if (activationCode.Length < 5)
            {
                MessageBox.Show("Activation code error",
               "Activation Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            ProcessStartInfo psi = new ProcessStartInfo
            {
                FileName = ThisAddIn.rootPathAppCore + "\\MetaCleanMail.exe",
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                Arguments = "-activate \"" + activationCode.Replace("\"", string.Empty).TrimEnd('\\') + "\""
            };

            Worker workerObject = new Worker("MetaClean activation, please wait ...");
            Thread workerThread = new Thread(workerObject.DoWork);

            // Start the worker thread.
            workerThread.Start();
            while (!workerThread.IsAlive) ;


            // Activamos licencia
            string resultado = Process.Start(psi).StandardOutput.ReadToEnd();
            
            workerObject.RequestStop();
            // Wait until the worker finishes
            workerThread.Join();

            // Success depends only on the output containing the lowercase word "successfully", as
            // a case-sensitive match; any other output, empty included, takes the error branch.
            if (resultado.Contains("successfully"))
            {
                MessageBox.Show(ThisAddIn.res_mananager.GetString("LicenciaActivadaCorrectamente"),
                   ThisAddIn.res_mananager.GetString("ProcesoActivacion_Title"),
                   MessageBoxButtons.OK, MessageBoxIcon.Information);

                // Se ha activado, tachamos versión
                Globals.ThisAddIn.formularioConfiguracion.Text = "MetaClean For Outlook -Professional License-";

                // bloqueamos label Comprar
                labelComprar.Enabled = false;
                // After a successful activation both action labels stay disabled in this form
                // instance.
                labelActivate.Enabled = false;

                Globals.ThisAddIn.formularioConfiguracion.radioButtonMetaCleanON.Enabled = true;
                // The button is enabled first because PerformClick does nothing on a disabled
                // button; it then runs the button's Click handling as if the user had chosen it.
                Globals.ThisAddIn.formularioConfiguracion.radioButtonMetaCleanON.PerformClick();


                // The flag is stored as the string "True", not a boolean.
                Dictionary<string, string> propiedadesUsuario = new Dictionary<string, string>();
                propiedadesUsuario.Add("MetaCleanPower", "True");
                Globals.ThisAddIn.formularioConfiguracion.SetCustomProperties(propiedadesUsuario, false);
                return true;
            }
            else
            {
                // The LicenciaActivadaError resource text has its XXX placeholder replaced by the
                // tool's whole output.
                MessageBox.Show(ThisAddIn.res_mananager.GetString("LicenciaActivadaError").Replace("XXX",resultado),
                   ThisAddIn.res_mananager.GetString("ProcesoActivacion_Title"),
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;

        } // registraMetaCleanID

        private void BuyForm_Shown(object sender, EventArgs e)
        {

        } // BuyForm_Shown

        private void labelSalir_Click(object sender, EventArgs e)
        {
            // Closing a form shown with ShowDialog hides it without disposing it, so the same
            // instance and its entered text can be shown again.
            this.Close();
        } // labelSalir_Click

        /// <summary>
        /// Each MouseEnter and MouseLeave pair swaps a label's image to its hover variant and back
        /// to the image set in InitializeComponent.
        /// </summary>
        private void labelSalir_MouseEnter(object sender, EventArgs e)
        {
            this.labelSalir.Image = MetaCleanForOutlook.Properties.Resources.atrasOver;
        }

        private void labelSalir_MouseLeave(object sender, EventArgs e)
        {
            this.labelSalir.Image = MetaCleanForOutlook.Properties.Resources.atras;
        }

        private void labelComprar_MouseEnter(object sender, EventArgs e)
        {
            this.labelComprar.Image = MetaCleanForOutlook.Properties.Resources.carrito2;
        }

        private void labelComprar_MouseLeave(object sender, EventArgs e)
        {
            this.labelComprar.Image = MetaCleanForOutlook.Properties.Resources.carrito;
        }

        private void labelActivate_MouseEnter(object sender, EventArgs e)
        {
            this.labelActivate.Image = MetaCleanForOutlook.Properties.Resources.activateOver;
        }

        private void labelActivate_MouseLeave(object sender, EventArgs e)
        {
            this.labelActivate.Image = MetaCleanForOutlook.Properties.Resources.activate;
        }

        private void labelComprar_Click(object sender, EventArgs e)
        {

            // Opens the product page by starting IExplore.exe by name; this form stays open.
            Process.Start("IExplore.exe", "https://www.metaclean-vendor.example/en/producto/metaclean-for-outlook/");
            
        } // labelComprar_Click

        /// <summary>
        /// Both action labels are enabled on load, so they start clickable.
        /// </summary>
        private void BuyForm_Load(object sender, EventArgs e)
        {
            labelComprar.Enabled = true;
            labelActivate.Enabled = true;
        }
    }  // class BuyForm

} // namespace MetaCleanForOutlook
