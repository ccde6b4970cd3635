using System.Windows.Forms;
using System.Threading;

namespace MetaCleanForOutlook
{
    public class Worker
    {
        private string mensaje = "";
        Loading pantalla = new Loading();

        public Worker(string mensaje)
        {
            this.mensaje = mensaje;
        }

        // This method will be called when the thread is started.
        public void DoWork()
        {
            // Blocks this thread until the form is closed, because closing a modal form ends
            // ShowDialog.
            pantalla.Mensaje(mensaje);
            pantalla.ShowDialog();
        }
        /// <summary>
        /// Called from another thread. Close is marshalled to the thread that owns the form.
        /// </summary>
        public void RequestStop()
        {
            if (pantalla.InvokeRequired)
            {
                pantalla.Invoke((ThreadStart)delegate { pantalla.Close(); });
            }
            else
            {
                pantalla.Close();
            }
        }
    }
}
