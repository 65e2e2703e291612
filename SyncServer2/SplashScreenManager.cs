/*
 * Shows a supplied form modally on its own background STA thread and closes it later from the
 * caller's thread. ShowLoading starts that thread, spins until the form's handle exists, then
 * brings the form forward through Invoke. CloseWaitForm invokes Close on the form and retries when
 * Invoke throws, so ShowLoading must run first.
 */
using System;
using System.Windows.Forms;

namespace SyncServer2
{
    public class SplashScreenManager
    {
        private Form _loadingForm;

        public SplashScreenManager(Form loadingForm)
        {
            _loadingForm = loadingForm;
        }

        public void ShowLoading()
        {
            // Show the form in a new thread to keep the UI responsive
            var thread = new Thread(() =>
            {
                // A form whose handle is not yet created reports false here, so ShowDialog
                // normally runs directly and creates the handle on this new thread.
                if (_loadingForm.InvokeRequired)
                {
                    _loadingForm.Invoke(new Action(() =>
                    {
                        _loadingForm.ShowDialog();
                    }));
                }
                else
                {
                    _loadingForm.ShowDialog();
                }
            }) { IsBackground = true };
            // Windows Forms dialogs need a single-threaded apartment, and this must be set before
            // Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            // Wait until the form handle is created before bringing it to the front
            while (!_loadingForm.IsHandleCreated) { }
            _loadingForm.Invoke(new Action(() =>
            {
                _loadingForm.BringToFront();
                _loadingForm.Activate();
            }));
        }

        public void CloseWaitForm()
        {
            var count = 0;
            try
            {
                _loadingForm.Invoke(new MethodInvoker(() =>
                {
                    _loadingForm.Close();
                }));
            }
            catch (Exception)
            {
                var success = false;
                count++;
                // The first failure sets count to 1, so the loop allows 19 retries, 20 attempts in
                // all.
                while (success == false && count < 20)
                {
                    try
                    {
                        success = true;
                        _loadingForm.Invoke(new MethodInvoker(() =>
                        {
                            _loadingForm.Close();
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
