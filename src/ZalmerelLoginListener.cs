/*
 * Receives the SDK's login callbacks and forwards their results to the Login form. Session
 * creation moves the form to PIN entry. User login stores a bearer token and calls createRefresh,
 * and biometric creation stores the refresh token and closes the form. Renewal replaces both
 * tokens and then signals asyncController.
 */
using System;
using System.Collections.Generic;
using ZalmerelSDK;

namespace Zalmerel
{
    internal class ZalmerelLoginListener : IZalmerelLoginListener
    {
        private Login form;

        public ZalmerelLoginListener(Login f)
        {
            form = f;
        }

        public void onError(string message)
        {
            // Once a refresh token is held, errors are thrown to the caller instead of being shown
            // on the form.
            if(form.refresh != null)
            {
                throw new Exception(message);
            }
            form.showError(message);
        }

        public void onSessionCreated(bool result, Dictionary<string, object> data)
        {
            if (result)
            {
                // data["data"] is indexed dynamically, so its shape is only checked at run time.
                form.session = ((dynamic)data["data"])["session"];
                form.hideEmail();
                form.showPINControls();
            }
            else
            {
                form.showError(data["error"].ToString());
            }
        }

        public void onUserLogin(bool result, Dictionary<string, object> data)
        {
            if (result)
            {
                form.bearer = ((dynamic)data["data"])["token"];
                form.createRefresh();
            }
            else
            {
                form.showError((string)data["error"]);
            }
        }

        public void onBiometricCreate(bool result, Dictionary<string, object> data)
        {
            if (result)
            {
                // A refresh token set here also makes later onError calls throw.
                form.refresh = ((dynamic)data["data"])["refreshToken"];
                form.setFormattedToken(true);
                form.closeForm();
            }
            else
            {
                form.showError((string)data["error"]);
            }
        }

        public void onBiometricRenew(bool result, Dictionary<string, object> data)
        {
            if (result)
            {
                form.refresh = ((dynamic)data["data"])["refreshToken"];
                form.bearer = ((dynamic)data["data"])["sessionToken"];
                form.setFormattedToken(true);
            }
            else
            {
                // On failure the stored tokens are left unchanged and only the formatted-token
                // state is set to false.
                form.setFormattedToken(false);
            }
            // Set runs on success and on failure, so anything waiting on asyncController is
            // released in both cases.
            form.asyncController.Set();
        }
    }
}
