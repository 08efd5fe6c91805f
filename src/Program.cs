/*
 * Entry point: takes an optional default path from the first argument, allows one running copy
 * through a named mutex, and opens the main form.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using AtualizadorDeFirmware.Entidades;
namespace AtualizadorDeFirmware
{
    static class Program
    {
        /// <summary>
        /// Held in a static field so the mutex stays referenced while the application runs.
        /// </summary>
        public static Mutex instanceMutex;
        
        /// <summary>
        /// Ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                if (args.Length > 0)
                    Utils.CaminhoPadrao = args[0];

                Utils.idioma = "Portugues";
                bool isNew;
                // isNew is false when another process already created this mutex; the handle is
                // then closed, a message shown, and this run ends.
                instanceMutex = new Mutex(true, "{0794B040-JDAD-4C15-9471-A10AE304A391}",out isNew);
                
                if (!isNew)
                {
                    instanceMutex.Close();
                    MessageBox.Show(Utils.ResolveResString(Utils.erroAtualizadorAberto), "Atualizador Inner Acesso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }


                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new frmEnviarFirmware());
                
            }
            catch (TypeInitializationException)
            {
                // A failing type initializer is reported as the Inner DLL not found.
                MessageBox.Show("Não foi possível encontrar a dll Inner.dll versão 1.0.0.2.");
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }
    }
}
