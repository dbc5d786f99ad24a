/*
 * Shows a login modal that asks for a login value, sends it through LoginApi, and completes with a
 * Result. Show resets the fields and ShowInternal opens the ModalBase, then tries to focus the
 * input. HandleLogin, reached by the login button or the Enter key, either completes the modal
 * with a LOGIN result holding the token and user id, or sets an error and leaves the modal open
 * for another try. The logout button and the OnBeforeCancel hook complete it with LOGOUT instead.
 * The isLoading flag is shared by the handlers and the render code: while a request runs it blocks
 * re-entry, disables the controls and refuses cancellation.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;
using static ValreFen.Components.Modals.TxDialog;

namespace ValreFen.Components.Modals
{
    public class TxLoginDialog : ComponentBase
    {
        [Inject] private IJSRuntime JS { get; set; }
        [Inject] LocalizationService L { get; set; }
        [Inject] AppUtils AppUtils { get; set; }

        private string login = "";
        private string errorMessage = "";

        // String with the original error message to show
        // immediately when the modal opens.
        private string initialMessage;

        // Indicates whether the modal has an active error
        private bool hasError;

        // Indicates whether a login attempt is in progress
        private bool isLoading;

        // Reference for automatic input focus
        private ElementReference inputRef;


        private ModalBase<Result> MBase;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // This hook is handed to ModalBase as OnBeforeCancel. It returns false while a request
            // is running and otherwise records a LOGOUT result.
            Func<System.Threading.Tasks.Task<bool>> onBeforeCancel = HandleCancel;
            RenderFragment header = b => b.AddContent(4, L["Login"]);
            RenderFragment body = RenderBody;
            RenderFragment footer = RenderFooter;

            builder.OpenComponent<ModalBase<Result>>(0);
            builder.AddComponentParameter(1, "Class", "modal--sm");
            builder.AddComponentParameter(2, "OnBeforeCancel", onBeforeCancel);
            builder.AddComponentParameter(3, "Header", header);
            builder.AddComponentParameter(5, "Body", body);
            builder.AddComponentParameter(23, "Footer", footer);
            builder.AddComponentReferenceCapture(39, value => MBase = (ModalBase<Result>)value);
            builder.CloseComponent();
        }

        private void RenderBody(RenderTreeBuilder body)
        {
            // Show sets hasError whenever it gets a message, so that text first appears in the
            // error block below. This info alert takes over only once HandleLogin clears hasError,
            // for example while a request is in flight.
            if (!string.IsNullOrEmpty(initialMessage) && !hasError)
            {
                body.OpenElement(6, "div");
                body.AddAttribute(7, "class", "alert alert-info");
                body.AddAttribute(8, "style", "margin-bottom: 12px;");
                body.AddContent(9, initialMessage);
                body.CloseElement();
            }

            body.AddMarkupContent(10, "<label>Login:</label>\r\n        ");
            body.OpenElement(11, "input");
            // The entered login is masked like a password.
            body.AddAttribute(12, "type", "password");
            body.AddAttribute(13, "class", "form-control " + (hasError ? "is-invalid" : ""));
            body.AddAttribute(14, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDown));
            body.AddAttribute(15, "disabled", isLoading);
            body.AddAttribute(16, "value", BindConverter.FormatValue(login));
            // This binds two ways on each keystroke. The value attribute and
            // SetUpdatesAttributeName keep the DOM input in step with the login field.
            body.AddAttribute(17, "oninput", EventCallback.Factory.CreateBinder(this, value => login = value, login));
            body.SetUpdatesAttributeName("value");
            body.AddElementReferenceCapture(18, value => inputRef = value);
            body.CloseElement();

            if (hasError)
            {
                body.OpenElement(19, "div");
                body.AddAttribute(20, "class", "text-danger");
                body.AddAttribute(21, "style", "margin-top: 8px; font-size: 14px;");
                body.AddContent(22, errorMessage);
                body.CloseElement();
            }
        }

        private void RenderFooter(RenderTreeBuilder footer)
        {
            footer.AddMarkupContent(24, "<div class=\"c1 s2\"></div>\r\n        ");
            footer.OpenElement(25, "div");
            footer.AddAttribute(26, "class", "c3");
            // When App.Current.IsForceUser is true, no logout button is rendered. The empty c3
            // wrapper div is still emitted either way.
            if (!App.Current.IsForceUser)
            {
                footer.OpenElement(27, "button");
                footer.AddAttribute(28, "class", "btn btn-secondary");
                footer.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleLogout));
                footer.AddAttribute(30, "disabled", isLoading);
                footer.AddContent(31, L["Logout"]);
                footer.CloseElement();
            }
            footer.CloseElement();

            footer.AddMarkupContent(32, "\r\n        ");
            footer.OpenElement(33, "button");
            footer.AddAttribute(34, "class", "btn btn-primary c4");
            footer.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleLogin));
            footer.AddAttribute(36, "disabled", isLoading);
            if (isLoading)
            {
                footer.AddMarkupContent(37, "<span class=\"spinner-border spinner-border-sm\" style=\"margin-right: 6px;\"></span>");
            }
            footer.AddContent(38, L["Login"]);
            footer.CloseElement();
        }

        /// <summary>
        /// Clears any earlier attempt so that a reused dialog starts blank. A non-null message
        /// becomes both the visible error and initialMessage.
        /// </summary>
        public System.Threading.Tasks.Task<Result> Show(string message = null)
        {
            login = "";
            errorMessage = message ?? "";
            hasError = !string.IsNullOrEmpty(message);
            initialMessage = message;
            isLoading = false;

            return ShowInternal();
        }

        private async System.Threading.Tasks.Task<Result> ShowInternal()
        {
            // We start the modal
            var modalTask = MBase.Show();

            // A short delay to ensure the DOM is rendered
            await System.Threading.Tasks.Task.Delay(50);

            // We try to focus (may fail in tablets with strict popup blockers)
            try
            {
                await inputRef.FocusAsync();
            }
            catch
            {
                // Ignore focus errors on tablets
            }

            return await modalTask;
        }

        public enum Option { LOGOUT, LOGIN };

        /// <summary>
        /// Token and UserId are filled only for a LOGIN result. LOGOUT results leave both null.
        /// </summary>
        public struct Result
        {
            public Option Option;
            public string Token;
            public int? UserId;
        };

        private System.Threading.Tasks.Task<bool> HandleCancel()
        {
            if (isLoading)
            {
                return System.Threading.Tasks.Task.FromResult(false);
            }

            MBase.SetResult(new Result { Option = Option.LOGOUT, Token = null });
            return System.Threading.Tasks.Task.FromResult(true);
        }

        private void HandleLogout()
        {
            MBase.SetResult(new Result { Option = Option.LOGOUT, Token = null });
        }

        private async System.Threading.Tasks.Task HandleKeyDown(KeyboardEventArgs e)
        {
            // The isLoading check here avoids starting a call, and HandleLogin repeats the same
            // guard for button clicks.
            if (e.Key == "Enter" && !isLoading)
            {
                await HandleLogin();
            }
        }

        private async System.Threading.Tasks.Task HandleLogin()
        {
            // This guard stops a second submission, for example an Enter press and a click, while
            // a request is pending.
            if (isLoading) return;

            // Clean up previous state
            hasError = false;
            errorMessage = "";

            // Basic validation
            if (string.IsNullOrWhiteSpace(login))
            {
                hasError = true;
                errorMessage = L["Login_EnterLogin"];
                return;
            }

            isLoading = true;
            // The re-render is forced before the await so that the spinner and the disabled
            // controls appear while the request runs.
            StateHasChanged();

            try
            {
                var api = new LoginApi();
                var request = new ReqLogin
                {
                    Login = login
                };

                var response = await api.LoginAsync(request);

                // Success needs both Success equal to true and a non-empty token. Any other
                // Success value, or a missing token, goes to the branches below.
                if (response.Success == true && !string.IsNullOrEmpty(response.Token))
                {
                    // Successful Login
                    MBase.SetResult(new Result
                    {
                        Option = Option.LOGIN,
                        Token = response.Token,
                        UserId = response.UserId
                    });
                }
                else if (response.RequestLogin == true)
                {
                    // Login invalid or requires a new login (suspended)
                    hasError = true;
                    // The server's message is preferred, with a localized fallback. The login is
                    // cleared so that the user retypes it.
                    errorMessage = response.ErrorMessage ?? L["Login_Failed"];
                    login = "";

                    // We restore focus for the user to retry
                    await System.Threading.Tasks.Task.Delay(150);
                    try
                    {
                        await inputRef.FocusAsync();
                    }
                    catch
                    {
                        // Ignore focus errors
                    }
                }
                else
                {
                    // Internal server error or other cases
                    hasError = true;
                    errorMessage = response.ErrorMessage ?? L["Login_NotPossible"];
                    login = "";

                    await System.Threading.Tasks.Task.Delay(150);
                    try
                    {
                        await inputRef.FocusAsync();
                    }
                    catch
                    {
                        // Ignore focus errors
                    }
                }
            }
            catch (Exception)
            {
                // Connection error, etc.
                hasError = true;
                // After an exception the typed login is kept, unlike the two failure branches
                // above, which clear it.
                errorMessage = L["ConnectionError"];
            }
            finally
            {
                // This runs on success, failure and exception alike. It re-enables the controls
                // and re-renders with the final error state.
                isLoading = false;
                StateHasChanged();
            }
        }
    }
}
