/*
 * A Blazor component, built in code rather than markup, that shows a small modal for creating,
 * editing or deleting a hotel room. Callers await Show, which loads the unit list, sets the form
 * model and the current id, and then awaits the modal's result. Saving and deleting call the admin
 * API through AppUtils.ApiCall. On success they pass a room to SetResult, which supplies the value
 * that Show returns; on failure they show a toast and set no result. Whether currentId is set
 * decides between create and edit mode, both in what is rendered and in which API call is made.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Client;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin
{
    public class AdmEditHotelRoomModal : ComponentBase
    {
        /// <summary>
        /// Assigned by the reference capture during rendering, so it stays null until the component
        /// has rendered once; Show dereferences it without a check.
        /// </summary>
        private ModalBase<ResAdminHotelRoom>? MBase;
        /// <summary>
        /// Form state that the inputs write into directly; Show replaces it on every call, so edits
        /// from an earlier session do not carry over.
        /// </summary>
        private ReqAdminHotelRoom Model = new();
        /// <summary>
        /// Null means create mode; otherwise it holds the id of the room being edited, which the
        /// update and delete calls use.
        /// </summary>
        private int? currentId;
        private List<ResAdminHotelUnit> Units = new();

        [Inject] private LocalizationService L { get; set; } = null!;
        [Inject] private AppUtils AppUtils { get; set; } = null!;

        private bool isNew => !currentId.HasValue;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ModalBase<ResAdminHotelRoom>>(0);
            builder.AddComponentParameter(1, "Class", "modal--sm");
            builder.AddAttribute(2, "Header", (RenderFragment)(header =>
                header.AddContent(3, isNew ? L["Hotel_NewRoom"] : L["Hotel_EditRoom"])));
            builder.AddAttribute(4, "Body", (RenderFragment)(body =>
            {
                body.OpenElement(5, "div");
                body.AddAttribute(6, "class", "block c4");

                body.OpenComponent<TxSelect<int?>>(7);
                body.AddComponentParameter(8, "Label", L["Hotel_Unit"]);
                body.AddComponentParameter(9, "Class", "s4");
                body.AddComponentParameter(10, "Options", UnitOptions);
                body.AddComponentParameter(11, "Placeholder", L["PleaseSelect"]);
                body.AddComponentParameter(12, "Value", Model.UnitId);
                body.AddComponentParameter(13, "ValueChanged",
                    EventCallback.Factory.Create<int?>(this, value => { Model.UnitId = value; }));
                body.CloseComponent();

                body.OpenComponent<TxInput<string>>(14);
                body.AddComponentParameter(15, "Label", L["Name"]);
                body.AddComponentParameter(16, "Class", "s4");
                body.AddComponentParameter(17, "Id", "roomNameInput");
                body.AddComponentParameter(18, "Value", Model.HotelRoomName);
                body.AddComponentParameter(19, "ValueChanged",
                    EventCallback.Factory.Create<string>(this, value => { Model.HotelRoomName = value; }));
                body.CloseComponent();

                body.CloseElement();
            }));
            builder.AddAttribute(20, "Footer", (RenderFragment)(footer =>
            {
                footer.OpenElement(21, "div");
                footer.AddAttribute(22, "class", "modal-footer-left");
                // The delete button is only rendered in edit mode, because in create mode there is
                // no stored room to delete.
                if (!isNew)
                {
                    footer.OpenComponent<TxDeleteButton>(23);
                    footer.AddComponentParameter(24, "onclick",
                        EventCallback.Factory.Create<MouseEventArgs>(this, DeleteRoom));
                    footer.CloseComponent();
                }
                footer.CloseElement();

                footer.OpenElement(25, "div");
                footer.AddAttribute(26, "class", "modal-footer-right");
                footer.OpenElement(27, "button");
                footer.AddAttribute(28, "class", "btn btn-primary");
                footer.AddAttribute(29, "onclick",
                    EventCallback.Factory.Create<MouseEventArgs>(this, SaveRoom));
                footer.AddContent(30, isNew ? L["Create"] : L["Save"]);
                footer.CloseElement();
                footer.CloseElement();
            }));
            // This is the only place MBase is set; Show, SaveRoom and DeleteRoom all rely on it.
            builder.AddComponentReferenceCapture(31, reference => MBase = (ModalBase<ResAdminHotelRoom>)reference);
            builder.CloseComponent();
        }

        public async Task<ResAdminHotelRoom?> Show(ResAdminHotelRoom? existing)
        {
            // Units are reloaded on each opening, so UnitOptions reflects the current units when
            // the modal renders.
            await LoadUnits();

            if (existing == null)
            {
                currentId = null;
                Model = new ReqAdminHotelRoom();
            }
            else
            {
                currentId = existing.Id;
                // Only the unit and the name are copied into the request model; the id is kept in
                // currentId and passed separately to the update and delete calls.
                Model = new ReqAdminHotelRoom(existing.UnitId, existing.HotelRoomName);
            }

            return await MBase!.Show();
        }

        private async Task LoadUnits()
        {
            // A null response becomes an empty list, so Units is never set to null here.
            var units = await AppUtils.ApiCall(async () =>
                await new AdminApi().GetAdminHotelUnitsAsync()
                ?? new List<ResAdminHotelUnit>());
            Units = units;
        }

        /// <summary>
        /// Units without an Id are dropped because the option value must identify the unit. For
        /// example, three units with one null Id yield two options.
        /// </summary>
        private List<SelectOption<int?>> UnitOptions =>
            (Units ?? new List<ResAdminHotelUnit>())
            .Where(u => u != null && u.Id.HasValue)
            .Select(u => new SelectOption<int?>(u.Id, u.UnitName))
            .ToList();

        private async Task SaveRoom()
        {
            var api = new AdminApi();
            try
            {
                ResAdminHotelRoomChange change;
                if (isNew)
                {
                    change = await AppUtils.ApiCall(async () =>
                        await api.CreateAdminHotelRoomAsync(Model));
                }
                else
                {
                    change = await AppUtils.ApiCall(async () =>
                        await api.UpdateAdminHotelRoomAsync(Model, currentId!.Value.ToString()));
                }

                // Success is compared with true, so a null Success counts as failure; a successful
                // change that returns no room also counts as failure and shows a toast.
                if (change.Success == true && change.HotelRoom != null)
                {
                    MBase!.SetResult(change.HotelRoom);
                }
                else
                {
                    await AppUtils.ShowToast(L["Error"], change.ErrorMessage ?? L["Unknown_Error"], AppUtils.ToastType.Info);
                }
            }
            catch (ApiException x)
            {
                await AppUtils.ShowToast(L["Error"], x.Message, AppUtils.ToastType.Info);
            }
            finally
            {
                // Runs whether the save succeeded, failed or threw an ApiException.
                await AppUtils.GetHotelUnitsAsync(true);
            }
        }

        private async Task DeleteRoom()
        {
            // Guards the delete path so it does nothing when no room is being edited.
            if (!currentId.HasValue) return;

            // The room name is HTML-encoded because the message contains markup. For example, a
            // name like "A<B" shows literally instead of being read as a tag.
            var msg = L["Hotel_DeleteRoomConfirm"] + " <strong>" + System.Net.WebUtility.HtmlEncode(Model.HotelRoomName) + "</strong>?";
            var choice = await AppUtils.TxDialogInternal.ShowYesNo(
                L["Hotel_DeleteRoom"], msg, L["Delete"], L["Cancel"], "btn-danger");
            if (choice != Modals.TxDialog.Option.YES) return;

            try
            {
                var r = await AppUtils.ApiCall(async () =>
                    await new AdminApi().DeleteAdminHotelRoomAsync(currentId!.Value));

                if (r.Success == true)
                {
                    // A deleted room is reported as an object that carries only its Id, so the
                    // caller can tell which room was removed.
                    MBase!.SetResult(new ResAdminHotelRoom { Id = currentId });
                }
                else
                {
                    await AppUtils.ShowToast(L["Error"], r.ErrorMessage ?? L["Unknown_Error"], AppUtils.ToastType.Info);
                }
            }
            catch (ApiException x)
            {
                await AppUtils.ShowToast(L["Error"], x.Message, AppUtils.ToastType.Info);
            }
        }
    }
}
