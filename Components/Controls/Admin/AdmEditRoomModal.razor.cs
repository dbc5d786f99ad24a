/*
 * Renders a modal dialog, built by hand in BuildRenderTree, for creating, editing or deleting a
 * room. A caller passes an existing room or null to Show, which fills the ReqAdminRoom form model
 * and the IsNew and RoomId flags, then opens the captured ModalBase. The inputs write straight
 * into Room through their ValueChanged callbacks. Save, SaveAndAddAnother and DeleteRoomAsync send
 * Room through AdminApi, wrapped in AppUtils.ApiCall, show failures as toasts and report the
 * affected room id through OnSaved. Show uses MBase, so it works only after the component has
 * rendered once.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin;

public class AdmEditRoomModal : ComponentBase
{
    [Inject] private IJSRuntime JS { get; set; }
    [Inject] private LocalizationService L { get; set; }
    [Inject] private AppUtils AppUtils { get; set; }

    /// <summary>
    /// Receives the saved room's id, or null after a deletion.
    /// </summary>
    [Parameter]
    public EventCallback<int?> OnSaved { get; set; }

    /// <summary>
    /// Set by the reference capture at the end of BuildRenderTree and null until the first render,
    /// so calling Show earlier throws a NullReferenceException.
    /// </summary>
    private ModalBase<bool> MBase;
    private int? RoomId;
    private bool IsNew;
    /// <summary>
    /// Order value for the next new room. SaveAndAddAnother raises it by one after each successful
    /// create.
    /// </summary>
    private int _nextOrder;
    private AdminApi AdminApi = new();


    /// <summary>
    /// Show and SaveAndAddAnother replace this object rather than clearing its fields, so each
    /// opening starts from a fresh model.
    /// </summary>
    private ReqAdminRoom Room = new()
    {
    };

    /// <summary>
    /// The sequence numbers are fixed per call site so the renderer can diff frames across renders.
    /// The gaps in the numbering do no harm.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ModalBase<bool>>(0);
        builder.AddComponentParameter(1, "Class", "modal--md");
        builder.AddComponentParameter(2, "Header", (RenderFragment)(header =>
        {
            header.AddContent(3, IsNew ? L["Rooms_NewRoom"] : L["Rooms_EditRoom"]);
        }));
        builder.AddComponentParameter(4, "Body", (RenderFragment)(body =>
        {
            body.OpenElement(5, "div");
            body.AddAttribute(6, "class", "block c4");

            body.OpenComponent<TxInput<string>>(7);
            body.AddComponentParameter(8, "Id", "room-name");
            body.AddComponentParameter(9, "Label", L["Name"]);
            body.AddComponentParameter(10, "Class", "c1 s3");
            body.AddComponentParameter(11, "Value", Room.Name);
            // The value is written into Room at once, so there is no pending copy to discard on
            // cancel. Show rebuilds Room on the next opening instead.
            body.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Room.Name = value));
            body.CloseComponent();

            body.OpenComponent<TxInput<string>>(14);
            body.AddComponentParameter(15, "Id", "room-shortname");
            body.AddComponentParameter(16, "Label", L["Rooms_ShortName"]);
            body.AddComponentParameter(17, "Class", "c4");
            body.AddComponentParameter(18, "Value", Room.ShortName);
            body.AddComponentParameter(19, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Room.ShortName = value));
            body.CloseComponent();

            body.OpenComponent<TxCheckbox>(21);
            body.AddComponentParameter(22, "Label", L["RoomsAndTables_Outside"]);
            body.AddComponentParameter(23, "Class", "s4");
            body.AddComponentParameter(24, "Value", Room.IsOutside);
            // The checkbox works with bool?, so null can pass through into the request.
            body.AddComponentParameter(25, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => Room.IsOutside = value));
            body.CloseComponent();

            body.OpenComponent<TxCheckbox>(27);
            body.AddComponentParameter(28, "Label", L["Rooms_OnlineAvailable"]);
            body.AddComponentParameter(29, "Class", "s4");
            body.AddComponentParameter(30, "Value", Room.OnlineRoomRequestAvailible);
            body.AddComponentParameter(31, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => Room.OnlineRoomRequestAvailible = value));
            body.CloseComponent();

            body.OpenComponent<TxCheckbox>(33);
            body.AddComponentParameter(34, "Label", L["Active"]);
            // A new room starts with Active = true from Show or SaveAndAddAnother, and this
            // checkbox is disabled for new rooms, so a new room is created active.
            body.AddComponentParameter(35, "Disabled", IsNew);
            body.AddComponentParameter(36, "Class", "s4");
            body.AddComponentParameter(37, "Value", Room.Active);
            body.AddComponentParameter(38, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => Room.Active = value));
            body.CloseComponent();

            body.CloseElement();
        }));
        builder.AddComponentParameter(39, "Footer", (RenderFragment)(footer =>
        {
            footer.OpenElement(40, "div");
            footer.AddAttribute(41, "class", "modal-footer-left");
            // Delete is offered only in edit mode, because DeleteRoomAsync needs a RoomId.
            if (!IsNew)
            {
                footer.OpenComponent<TxDeleteButton>(42);
                footer.AddComponentParameter(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteRoomAsync));
                footer.CloseComponent();
            }
            footer.CloseElement();

            footer.OpenElement(45, "div");
            footer.AddAttribute(46, "class", "modal-footer-right");
            // Create-and-new is rendered only for new rooms, so SaveAndAddAnother runs in create
            // mode.
            if (IsNew)
            {
                footer.OpenElement(47, "button");
                footer.AddAttribute(48, "class", "btn btn-primary");
                footer.AddAttribute(49, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAndAddAnother));
                footer.AddContent(50, L["CreateAndNew"]);
                footer.CloseElement();
            }
            footer.OpenElement(51, "button");
            footer.AddAttribute(52, "class", "btn btn-primary");
            footer.AddAttribute(53, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
            footer.AddContent(54, IsNew ? L["Create"] : L["Save"]);
            footer.CloseElement();
            footer.CloseElement();
        }));
        builder.AddComponentReferenceCapture(55, component => MBase = (ModalBase<bool>)component);
        builder.CloseComponent();
    }

    /// <summary>
    /// A null existing switches the dialog to create mode, where nextOrder becomes the new room's
    /// Order. Otherwise the room's fields are copied into a fresh request model and its Id is kept
    /// for the update call.
    /// </summary>
    public async Task Show(ResAdminRoom? existing, int nextOrder = 0)
    {
        if (existing == null)
        {
            IsNew = true;
            RoomId = null;
            // Stored so that SaveAndAddAnother can continue numbering from it.
            _nextOrder = nextOrder;

            Room = new ReqAdminRoom
            {
                Active = true,
                Order = nextOrder
            };
        }
        else
        {
            IsNew = false;
            RoomId = existing.Id;

            Room = new ReqAdminRoom
            {
                Name = existing.Name,
                ShortName = existing.ShortName,
                Active = existing.Active,
                IsOutside = existing.IsOutside,
                OnlineRoomRequestAvailible = existing.OnlineRoomRequestAvailible,
                Order = existing.Order,
            };
        }
        await MBase.Show();

    }

    private async Task Save()
    {
        // Whitespace-only names count as missing, and no request is sent.
        if (string.IsNullOrWhiteSpace(Room.Name))
        {
            await AppUtils.ShowToast(L["Error"], L["NameRequired"]);
            return;
        }
        // A null result is handled the same way as a response whose Success is not true.
        var result = await AppUtils.ApiCall(async () =>
        {


            if (IsNew)
            {
                return await AdminApi.CreateAdminRoomAsync(Room!);
            }
            else
            {
                // In edit mode Show has set RoomId from existing.Id, so it is not null here.
                return await AdminApi.UpdateAdminRoomAsync(Room!, RoomId!.Value);
            }
        });

        if (result != null && result.Success == true)
        {
            // A created room's id comes from the response, while an edit reuses the id that is
            // already known.
            var savedRoomId = IsNew ? result.Room!.Id : RoomId;
            // The result is set before OnSaved runs, so the caller's handler runs after the modal
            // result is set.
            MBase.SetResult(true);

            if (OnSaved.HasDelegate)
                await OnSaved.InvokeAsync(savedRoomId);
        }
        else
            await AppUtils.ShowToast(L["Error"], result?.ErrorMessage ?? L["Unknown_Error"]);
    }

    /// <summary>
    /// Saves like Save but does not set the modal result. After a successful create it resets the
    /// form for another room. For example, Show(null, 3) saves the first room with Order 3, and the
    /// form is then reset with Order 4.
    /// </summary>
    private async Task SaveAndAddAnother()
    {
        if (string.IsNullOrWhiteSpace(Room.Name))
        {
            await AppUtils.ShowToast(L["Error"], L["NameRequired"]);
            return;
        }
        var result = await AppUtils.ApiCall(async () =>
        {
            if (IsNew)
            {
                return await AdminApi.CreateAdminRoomAsync(Room!);
            }
            else
            {
                return await AdminApi.UpdateAdminRoomAsync(Room!, RoomId!.Value);
            }
        });

        if (result != null && result.Success == true)
        {
            var savedRoomId = IsNew ? result.Room!.Id : RoomId;
            if (OnSaved.HasDelegate)
                await OnSaved.InvokeAsync(savedRoomId);

            IsNew = true;
            RoomId = null;
            // Counts on from the stored value, so the next room continues the sequence.
            _nextOrder = _nextOrder + 1;
            Room = new ReqAdminRoom
            {
                Active = true,
                Order = _nextOrder
            };
            // Requests a re-render so the inputs show the emptied Room.
            StateHasChanged();
        }
        else
            await AppUtils.ShowToast(L["Error"], result?.ErrorMessage ?? L["Unknown_Error"]);
    }

    private async Task DeleteRoomAsync()
    {

        
        // Only an existing room with a known id can be deleted.
        if (!IsNew && RoomId != null)
        {
            // A dry run with onlyCheck: true fetches the impact statistics. If the call yields
            // nothing, stats is null and every count below reads 0.
            var stats = (await AppUtils.ApiCall(() =>
                AdminApi.DeleteAdminRoomAsync(RoomId.Value, onlyCheck: true)))
                ?.Changes;

            var totalReservations = stats?.TotalReservations ?? 0;
            var totalFuture = stats?.TotalFutureReservations ?? 0;
            var combos = stats?.AffectedCombinations ?? 0;

            var detail = "";
            // Lists only tables that have past or future reservations.
            if (stats?.TableList?.Any() == true)
            {
                var tablesWithReservations = stats.TableList
                    .Where(t => t.ReservationCount > 0 || t.FutureReservationCount > 0)
                    .ToList();

                // At most six tables are listed. With nine affected tables, six are shown and a
                // "+3" line is appended.
                var affectedTables = tablesWithReservations
                    .Take(6)
                    .Select(t => $"• Tisch {t.TableId}: {t.ReservationCount} gesamt ({t.FutureReservationCount} künftig)");

                detail = "\n\nTische mit Reservierungen:\n" + string.Join("\n", affectedTables);

                // affectedTables is a lazy query, so Count() enumerates it again and yields at
                // most six.
                var more = tablesWithReservations.Count - affectedTables.Count();
                if (more > 0)
                    detail += $"\n… +{more} weitere";
            }

            // The room name is HTML-encoded before it is placed into the dialog text.
            var msg =
                $"{L["Reservations"]}: {totalReservations}\n" +
                $"{L["Future"]}: {totalFuture}\n" +
                $"{L["RoomsAndTables_Combination"]}: {combos}"
                + detail +
                $"\n\n{L["Rooms_DeleteConfirm"]} \"{System.Net.WebUtility.HtmlEncode(Room.Name)}\"?";

            // The real deletion happens only when the user chooses YES; any other choice leaves
            // the room untouched.
            if ((await AppUtils.TxDialogInternal.ShowYesNo(
                    L["Rooms_DeleteRoom"],
                    msg,
                    L["Delete"],
                    L["Cancel"])) == TxDialog.Option.YES)
            {
                // Same endpoint as the dry run, but with onlyCheck: false.
                var result = await AppUtils.ApiCall(() =>
                    AdminApi.DeleteAdminRoomAsync(RoomId.Value, onlyCheck: false));

                if (result?.Success == true)
                {
                    MBase.SetResult(true);

                    // Passing null tells the caller that the room was removed rather than saved.
                    if (OnSaved.HasDelegate)
                        await OnSaved.InvokeAsync(null);
                }
                else
                    await AppUtils.ShowToast(L["Error"], result?.ErrorMessage ?? L["Unknown_Error"]);
            }
        }
    }

}
