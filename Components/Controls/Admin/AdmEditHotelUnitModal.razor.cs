/*
 * A Blazor modal for creating, renaming or deleting a hotel unit, with its markup built by hand in
 * BuildRenderTree around a ModalBase. Callers await Show, which resets the form from an existing
 * unit or a blank one and returns whatever the modal resolves to. SaveUnit creates or updates
 * depending on whether an id is held, and DeleteUnit asks for confirmation before deleting. Both
 * pass their outcome to the modal through SetResult and report failures as toasts.
 */
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ObveVik.Api;
using ObveVik.Model;
using ObveVik.Client;

namespace ValreFen.Components.Controls.Admin
{
    public class AdmEditHotelUnitModal : ComponentBase
    {
        [Inject] private LocalizationService L { get; set; } = default!;

        [Inject] private AppUtils AppUtils { get; set; } = default!;

        private ModalBase<ResAdminHotelUnit> MBase;

        /// <summary>
        /// Form state. Show replaces it each time the modal opens, and the name input's
        /// ValueChanged edits it in place.
        /// </summary>
        private ReqAdminHotelUnit Model = new(default, default);

        /// <summary>
        /// Null means a new unit is being created; otherwise it holds the id of the unit being
        /// edited. Through isNew it picks the header, the button text, whether Delete is shown and
        /// which API call SaveUnit makes.
        /// </summary>
        private int? currentId;
        private bool isNew => currentId == null;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ModalBase<ResAdminHotelUnit>>(0);
            builder.AddComponentParameter(1, "Class", "modal--sm");
            builder.AddAttribute(2, "Header", (RenderFragment)(header =>
            {
                header.AddContent(3, isNew ? L["Hotel_NewUnit"] : L["Hotel_EditUnit"]);
            }));
            builder.AddAttribute(4, "Body", (RenderFragment)(body =>
            {
                body.OpenElement(5, "div");
                body.AddAttribute(6, "class", "block c4");
                body.OpenComponent<TxInput<string>>(7);
                body.AddComponentParameter(8, "Label", L["Name"]);
                body.AddComponentParameter(9, "Class", "s4");
                body.AddComponentParameter(10, "Id", "unitNameInput");
                // Value is read from Model at each render, and ValueChanged writes typed text
                // back, so Model.UnitName is current when Save is clicked.
                body.AddComponentParameter(11, "Value", Model.UnitName);
                body.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) =>
                {
                    Model.UnitName = value;
                }));
                body.CloseComponent();
                body.CloseElement();
            }));
            builder.AddAttribute(13, "Footer", (RenderFragment)(footer =>
            {
                footer.OpenElement(14, "div");
                footer.AddAttribute(15, "class", "modal-footer-left");
                // Delete appears only when editing, since deletion needs currentId.
                if (!isNew)
                {
                    footer.OpenComponent<TxDeleteButton>(16);
                    footer.AddComponentParameter(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(DeleteUnit)));
                    footer.CloseComponent();
                }
                footer.CloseElement();
                footer.AddMarkupContent(18, "\r\n        ");
                footer.OpenElement(19, "div");
                footer.AddAttribute(20, "class", "modal-footer-right");
                footer.OpenElement(21, "button");
                footer.AddAttribute(22, "class", "btn btn-primary");
                footer.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(SaveUnit)));
                footer.AddContent(24, isNew ? L["Create"] : L["Save"]);
                footer.CloseElement();
                footer.CloseElement();
            }));
            // MBase is assigned only once this component has rendered, so Show must not be called
            // before then.
            builder.AddComponentReferenceCapture(25, reference => MBase = (ModalBase<ResAdminHotelUnit>)reference);
            builder.CloseComponent();
        }

        /// <summary>
        /// Only UnitName is copied from an existing unit; the second constructor argument is always
        /// left default. The awaited MBase.Show completes with the value later passed to SetResult.
        /// </summary>
        public async Task<ResAdminHotelUnit?> Show(ResAdminHotelUnit? existing)
        {
            if (existing == null)
            {
                currentId = null;
                Model = new ReqAdminHotelUnit(default, default);
            }
            else
            {
                currentId = existing.Id;
                Model = new ReqAdminHotelUnit(existing.UnitName, default);
            }
            return await MBase.Show();
        }

        private async Task SaveUnit()
        {
            var api = new AdminApi();
            try
            {
                // The update call takes the id as a string, while the delete call takes the int
                // itself.
                var change = isNew
                    ? await AppUtils.ApiCall(async () => await api.CreateAdminHotelUnitAsync(Model))
                    : await AppUtils.ApiCall(async () => await api.UpdateAdminHotelUnitAsync(Model, currentId!.Value.ToString()));

                // Success is nullable, so null counts as failure, as does a success without a
                // returned unit.
                if (change.Success == true && change.HotelUnit != null)
                {
                    MBase.SetResult(change.HotelUnit);
                }
                else
                {
                    await AppUtils.ShowToast(L["Error"], change.ErrorMessage ?? L["Unknown_Error"], AppUtils.ToastType.Info);
                }
            }
            catch (ApiException ex)
            {
                await AppUtils.ShowToast(L["Error"], ex.Message, AppUtils.ToastType.Info);
            }
            finally
            {
                // Runs after success, reported failure or ApiException alike, so the unit list is
                // fetched again with forceReload even when saving failed.
                await AppUtils.GetHotelUnitsAsync(forceReload: true);
            }
        }

        private async Task DeleteUnit()
        {
            // The Delete button is hidden when creating, but this return also stops the call
            // without an id.
            if (currentId == null) return;
            
            // The name is HTML-encoded because the message carries <strong> markup. For example, a
            // name "A&B" is shown as "A&amp;B" in the markup.
            string message = L["Hotel_DeleteUnitConfirm"] + " <strong>" + System.Net.WebUtility.HtmlEncode(Model.UnitName) + "</strong>?";
            // Any answer other than YES, including cancel, leaves the unit untouched.
            if (await AppUtils.TxDialogInternal.ShowYesNo(L["Hotel_DeleteUnit"], message, L["Delete"], L["Cancel"], "btn-danger") != ValreFen.Components.Modals.TxDialog.Option.YES)
            {
                return;
            }
            try
            {
                // currentId.Value is non-null here because of the check at the top. Unlike
                // SaveUnit, this path does not reload the hotel units.
                var res = await AppUtils.ApiCall(async () => await new AdminApi().DeleteAdminHotelUnitAsync(currentId.Value));
                if (res.Success == true)
                {
                    // Signal deletion by returning an object with Id set
                    MBase.SetResult(new ResAdminHotelUnit { Id = currentId });
                }
                else
                {
                    await AppUtils.ShowToast(L["Error"], res.ErrorMessage ?? L["Unknown_Error"], AppUtils.ToastType.Info);
                }
            }
            catch (ApiException ex)
            {
                await AppUtils.ShowToast(L["Error"], ex.Message, AppUtils.ToastType.Info);
            }
        }
    }
}
