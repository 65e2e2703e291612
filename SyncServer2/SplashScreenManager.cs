using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SyncServer2
{
    public class SplashScreenManager
    {
        private Form LoadingForm;

        public SplashScreenManager(Form LoadingForm)
        {
            this.LoadingForm = LoadingForm;
        }

        public void ShowLoading()
        {
            // Show the form in a new thread to keep the UI responsive
            var thread = new Thread(() =>
            {
                if (LoadingForm.InvokeRequired)
                {
                    LoadingForm.Invoke(new Action(() =>
                    {
                        LoadingForm.ShowDialog();
                    }));
                }
                else
                {
                    LoadingForm.ShowDialog();
                }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            // Wait until the form handle is created before bringing it to the front
            while (!LoadingForm.IsHandleCreated) { }
            // Invoke throws until the form has a handle, which is why the loop above waits for it.
            LoadingForm.Invoke(new Action(() =>
            {
                LoadingForm.BringToFront();
                LoadingForm.Activate();
            }));
        }

        public void CloseWaitForm()
        {
            var count = 0;
            try
            {
                LoadingForm.Invoke(new MethodInvoker(() =>
                {
                    LoadingForm.Close();
                }));
            }
            catch (Exception)
            {
                var success = false;
                count++;
                // At most 20 Close attempts in all: the failed one above plus up to 19 here, with
                // no pause between them. If every attempt throws, the form stays open and no error
                // is reported.
                while (success == false && count < 20)
                {
                    try
                    {
                        // Only an exception from Invoke clears this flag again.
                        success = true;
                        LoadingForm.Invoke(new MethodInvoker(() =>
                        {
                            LoadingForm.Close();
                        }));
                    }
                    catch (Exception)
                    {
                        success = false;
                        count++;
                    }
                }
            }
        }
    }
}
