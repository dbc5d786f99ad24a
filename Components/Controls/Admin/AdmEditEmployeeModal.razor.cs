/*
 * Creates, edits or deletes one employee's name and role through AdminApi and shows the sign-in
 * key of an existing employee as a QR code and as text. The markup is built in code around a
 * ModalBase, whose reference capture fills MBase. Show resets the per-opening state (currentId,
 * apiKey, Model) and then awaits MBase.Show. SaveEmployee or DeleteEmployee ends that wait through
 * MBase.SetResult. A failed call shows a toast and leaves the dialog open.
 */
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ObveVik.Api;
using ObveVik.Model;
using ObveVik.Client;
using QRCoder;

namespace ValreFen.Components.Controls.Admin
{
    /// <summary>
    /// Modal dialog that creates, edits or deletes one employee (name and role) and shows the
    /// sign-in key of an employee that has one, as a QR code and as text. Show returns the saved
    /// employee, or null when the dialog was closed without a change.
    /// </summary>
    public class AdmEditEmployeeModal : ComponentBase
    {
        [Inject] private LocalizationService L { get; set; } = default!;
        [Inject] private AppUtils AppUtils { get; set; } = default!;

        /// <summary>Raised with the stored employee after a successful save.</summary>
        [Parameter] public EventCallback<ResAdminEmployee> OnSaved { get; set; }

        /// <summary>
        /// Set by the reference capture when the component renders, so Show works only after the
        /// component has rendered once.
        /// </summary>
        private ModalBase<ResAdminEmployee> MBase;
        private ReqAdminEmployee Model = new();
        private int? currentId;
        private string? apiKey;
        /// <summary>
        /// Derived from currentId, which Show sets. It switches the header, the footer buttons and
        /// whether saving creates or updates.
        /// </summary>
        private bool isNew => currentId == null;

        /// <summary>
        /// A new list is built from EmployeeRoles.Roles on each render, one option per key/value
        /// pair.
        /// </summary>
        private List<SelectOption<int?>> RoleOptions => EmployeeRoles.Roles
            .Select(r => new SelectOption<int?>(r.Key, r.Value)).ToList();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ModalBase<ResAdminEmployee>>(0);
            builder.AddComponentParameter(1, "Class", "modal--sm");
            builder.AddAttribute(2, "Header", (RenderFragment)(header =>
            {
                header.AddContent(3, isNew ? L["Employees_Add"] : L["Edit"]);
            }));
            builder.AddAttribute(4, "Body", (RenderFragment)(body =>
            {
                body.OpenElement(5, "div");
                body.AddAttribute(6, "class", "block c4");
                body.OpenComponent<TxInput<string>>(7);
                body.AddComponentParameter(8, "Label", L["FirstName"]);
                body.AddComponentParameter(9, "Class", "s2");
                body.AddComponentParameter(10, "Value", Model.Firstname);
                // Each input writes straight into Model, so nothing reaches the server until
                // SaveEmployee runs.
                body.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<string>(this, v => Model.Firstname = v));
                body.CloseComponent();
                body.OpenComponent<TxInput<string>>(12);
                body.AddComponentParameter(13, "Label", L["LastName"]);
                body.AddComponentParameter(14, "Class", "s2");
                body.AddComponentParameter(15, "Value", Model.Lastname);
                body.AddComponentParameter(16, "ValueChanged", EventCallback.Factory.Create<string>(this, v => Model.Lastname = v));
                body.CloseComponent();
                body.OpenComponent<TxSelect<int?>>(17);
                body.AddComponentParameter(18, "Label", L["Employees_Role"]);
                body.AddComponentParameter(19, "Class", "s2");
                body.AddComponentParameter(20, "Options", (IEnumerable<SelectOption<int?>>)RoleOptions);
                body.AddComponentParameter(21, "Value", Model.Permission);
                body.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<int?>(this, v => Model.Permission = v));
                body.CloseComponent();
                body.CloseElement();
                // A new employee has no key, because apiKey comes from existing?.ApiKey, so the QR
                // block appears only when editing an employee that already has a key.
                if (!string.IsNullOrEmpty(apiKey))
                {
                    // Encodes the key at error-correction level Q with 5 pixels per module. The
                    // PNG bytes are then embedded as a base64 data URI, so no image file or
                    // request is needed.
                    var png = PngByteQRCodeHelper.GetQRCode(apiKey, QRCodeGenerator.ECCLevel.Q, 5);
                    body.OpenElement(23, "div");
                    body.OpenElement(25, "img");
                    body.AddAttribute(26, "src", "data:image/png;base64," + Convert.ToBase64String(png));
                    body.CloseElement();
                    body.OpenElement(27, "div");
                    body.AddContent(28, apiKey);
                    body.CloseElement();
                    body.CloseElement();
                }
            }));
            builder.AddAttribute(36, "Footer", (RenderFragment)(footer =>
            {
                footer.OpenElement(37, "div");
                footer.AddAttribute(38, "class", "modal-footer-left");
                // Delete is offered only for an employee that already has an Id.
                if (!isNew)
                {
                    footer.OpenComponent<TxDeleteButton>(39);
                    footer.AddComponentParameter(40, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteEmployee));
                    footer.CloseComponent();
                }
                footer.CloseElement();
                footer.OpenElement(41, "div");
                footer.AddAttribute(42, "class", "modal-footer-right");
                footer.OpenElement(43, "button");
                footer.AddAttribute(44, "class", "btn btn-primary");
                footer.AddAttribute(45, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveEmployee));
                footer.AddContent(46, isNew ? L["Create"] : L["Save"]);
                footer.CloseElement();
                footer.CloseElement();
            }));
            builder.AddComponentReferenceCapture(47, reference => MBase = (ModalBase<ResAdminEmployee>)reference);
            builder.CloseComponent();
        }

        public async Task<ResAdminEmployee?> Show(ResAdminEmployee? existing)
        {
            // Null for a new employee, which makes isNew true for the whole opening.
            currentId = existing?.Id;
            apiKey = existing?.ApiKey;
            // A new model on every Show, so edits from an earlier opening do not carry over; the
            // time credit is kept as the server has it.
            Model = new ReqAdminEmployee
            {
                Firstname = existing?.Firstname,
                Lastname = existing?.Lastname,
                Permission = existing?.Permission,
                TimeCredit = existing?.TimeCredit
            };
            // Waits until MBase gets a result from SetResult in SaveEmployee or DeleteEmployee, or
            // is closed.
            return await MBase.Show();
        }

        private async Task SaveEmployee()
        {
            var api = new AdminApi();
            try
            {
                // The update call passes currentId with the model. The create call sends only the
                // model.
                var res = isNew
                    ? await AppUtils.ApiCall(async () => await api.CreateAdminEmployeeAsync(Model))
                    : await AppUtils.ApiCall(async () => await api.UpdateAdminEmployeeAsync(Model, currentId));

                // Both the success flag and a returned employee are needed. A null response, or a
                // success without an employee, falls through to the error toast.
                if (res?.Success == true && res.Employee != null)
                {
                    // OnSaved runs before SetResult, so the parent has handled the saved employee
                    // before the dialog's result is set.
                    await OnSaved.InvokeAsync(res.Employee);
                    MBase.SetResult(res.Employee);
                }
                else
                {
                    // The dialog stays open on failure, so the user can correct the input and save
                    // again.
                    await AppUtils.ShowToast(L["Error"], res?.ErrorMessage ?? L["Unknown_Error"], AppUtils.ToastType.Info);
                }
            }
            catch (ApiException ex)
            {
                // Only ApiException is caught here. Any other exception leaves the method.
                await AppUtils.ShowToast(L["Error"], ex.Message, AppUtils.ToastType.Info);
            }
        }

        private async Task DeleteEmployee()
        {
            if (currentId == null) return;

            // The name is HTML-encoded because the confirmation message is markup with a bold tag.
            // A null first name still gives a string, such as " X" for a last name X.
            string message = "<strong>" + System.Net.WebUtility.HtmlEncode(Model.Firstname + " " + Model.Lastname) + "</strong>?";
            // Every answer other than YES, including closing the dialog, keeps the employee.
            if (await AppUtils.TxDialogInternal.ShowYesNo(L["Delete"], message, L["Delete"], L["Cancel"], "btn-danger") != TxDialog.Option.YES)
                return;
            try
            {
                var res = await AppUtils.ApiCall(async () => await new AdminApi().DeleteAdminEmployeeAsync(currentId));
                if (res?.Success == true)
                {
                    // A deleted employee is returned with only its Id, so the list reloads.
                    MBase.SetResult(new ResAdminEmployee { Id = currentId });
                }
                else
                {
                    await AppUtils.ShowToast(L["Error"], res?.ErrorMessage ?? L["Unknown_Error"], AppUtils.ToastType.Info);
                }
            }
            catch (ApiException ex)
            {
                await AppUtils.ShowToast(L["Error"], ex.Message, AppUtils.ToastType.Info);
            }
        }
    }
}
