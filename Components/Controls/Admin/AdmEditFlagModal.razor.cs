/*
 * Edits one admin flag inside a modal. Show copies an existing flag, or defaults for a new one,
 * into the editable Flag and then awaits the modal's result. The template dropdown works on an
 * encoded string that the SelectedTemplateOption setter turns into SendFlagName and
 * LinkedTemplateId. SaveFlag and DeleteFlag finish the modal by passing a ResAdminFlagChange to
 * MBase.SetResult. SaveAndNew instead reports through OnChanged and resets the form so the modal
 * stays open. Failures show a toast and leave the modal open.
 */
using System.Net;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin;

public partial class AdmEditFlagModal : ComponentBase
{
    private AdminApi AdminApi = new AdminApi();
    [Inject] private IJSRuntime JS { get; set; } = default!;
    [Inject] private LocalizationService L { get; set; } = default!;
    [Inject] private AppUtils AppUtils { get; set; } = default!;

    [Parameter] public EventCallback<ResAdminFlagChange> OnChanged { get; set; }
    [Parameter] public List<ResAdminNotificationTemplate>? Templates { get; set; }

    /// <summary>
    /// Must be assigned before Show or any save or delete runs, because those paths dereference it
    /// with the null-forgiving operator.
    /// </summary>
    private ModalBase<ResAdminFlagChange>? MBase;
    
    /// <summary>
    /// Acts as the edit buffer. Show replaces it each time, so edits from an earlier session never
    /// carry over.
    /// </summary>
    public ReqAdminFlag Flag { get; set; } = new ReqAdminFlag();

    private string selectedTemplateOption = "";

    /// <summary>
    /// Gives the defaults for a new flag: active, with color #00bfff. Show and SaveAndNew build the
    /// same values inline.
    /// </summary>
    private ReqAdminFlag CreateNewFlag()
    {
        return new ReqAdminFlag
        {
            Active = true,
            Color = "#00bfff"
        };
    }

    /// <summary>
    /// Null exactly when isNewFlag is true. Update and delete rely on it holding the id of the flag
    /// being edited.
    /// </summary>
    private int? flagId;
    private bool isNewFlag;

    /// <summary>
    /// The awaited value is whatever change is later passed to MBase.SetResult by SaveFlag or
    /// DeleteFlag.
    /// </summary>
    public async Task<ResAdminFlagChange?> Show(ResAdminFlag? existing)
    {
        isNewFlag = existing == null;
        flagId = existing?.Id;

        if (isNewFlag)
        {
            Flag = new ReqAdminFlag
            {
                Active = true,
                Color = "#00bfff"
            };
            selectedTemplateOption = "";
        }
        else
        {
            // Copies the fields instead of keeping a reference, so the caller's flag is not
            // changed until a save succeeds.
            Flag = new ReqAdminFlag
            {
                Label = existing!.Label,
                Color = existing.Color,
                Active = existing.Active,
                Order = existing.Order,
                SendFlagName = existing.SendFlagName,
                LinkedTemplateId = existing.LinkedTemplateId
            };

            // Set selectedTemplateOption based on existing values
            if (existing.SendFlagName != true)
            {
                selectedTemplateOption = "";
            }
            else if (existing.LinkedTemplateId == null)
            {
                selectedTemplateOption = "flagOnly";
            }
            else
            {
                // This is the inverse of the setter below. SendFlagName true with LinkedTemplateId
                // 7 gives "template-7", true with no template gives "flagOnly", and false or null
                // gives "".
                selectedTemplateOption = $"template-{existing.LinkedTemplateId}";
            }
        }

        return await MBase!.Show();
    }

    /// <summary>
    /// A value of "template-abc" fails the parse and leaves Flag unchanged, while the raw string is
    /// still stored. Any other unrecognized value also leaves Flag untouched.
    /// </summary>
    private string SelectedTemplateOption
    {
        get => selectedTemplateOption;
        set
        {
            selectedTemplateOption = value;
            if (value == "flagOnly")
            {
                Flag.SendFlagName = true;
                Flag.LinkedTemplateId = null;
            }
            else if (value == "")
            {
                Flag.SendFlagName = false;
                Flag.LinkedTemplateId = null;
            }
            else if (value.StartsWith("template-"))
            {
                var templateIdStr = value.Substring("template-".Length);
                if (int.TryParse(templateIdStr, out var templateId))
                {
                    Flag.SendFlagName = true;
                    Flag.LinkedTemplateId = templateId;
                }
            }
        }
    }

    /// <summary>
    /// Calls create whatever isNewFlag is, so when opened on an existing flag it saves the edited
    /// values as another flag. The modal stays open, so the parent learns of the change only
    /// through OnChanged.
    /// </summary>
    private async Task SaveAndNew()
    {
        try
        {
            var change = await AppUtils.ApiCall(() => AdminApi.CreateAdminFlagAsync(Flag));
            if (change?.Success == true && change.Flags?.Any() == true)
            {
                var newFlag = change.Flags!.Where(f => f.Id != null).OrderBy(f => f.Id!).Last();
                await AppUtils.ShowToast(L["Success"], L["Flag_Created"], AppUtils.ToastType.Info);
                await OnChanged.InvokeAsync(change);
                
                // Reset to create a new one
                isNewFlag = true;
                flagId = null;
                Flag = new ReqAdminFlag
                {
                    Active = true,
                    Color = "#00bfff"
                };
                selectedTemplateOption = "";
                // Re-renders so the bound inputs show the reset values.
                StateHasChanged();
            }
            else
            {
                await AppUtils.ShowToast(L["Error"], change?.ErrorMessage ?? L["Unknown_Error"], AppUtils.ToastType.Info);
            }
        }
        catch (Exception ex)
        {
            await AppUtils.ShowToast(L["Error_Creating"], ex.Message, AppUtils.ToastType.Info);
        }
    }

    /// <summary>
    /// The modal completes only when Success is true and Flags is not null. Any other response
    /// shows the server's error message or a generic one.
    /// </summary>
    private async Task SaveFlag()
    {
        try
        {
            ObveVik.Model.ResAdminFlagChange? change;
            if (isNewFlag)
            {
                change = await AppUtils.ApiCall(async() => await AdminApi.CreateAdminFlagAsync(Flag));
            }
            else
            {
                // flagId!.Value is safe here because Show sets flagId whenever isNewFlag is false.
                change = await AppUtils.ApiCall(async () => await AdminApi.UpdateAdminFlagAsync(Flag, flagId!.Value));
            }
            if (change != null && change.Success == true && change.Flags != null)
            {
                MBase!.SetResult(change);
            }
            else
            {
                
                await AppUtils.ShowToast(L["Error"], change?.ErrorMessage ?? L["Unknown_Error"], AppUtils.ToastType.Info);                
            }
        }
        catch (Exception ex)
        {
            await AppUtils.ShowToast(L["Error_Saving"], ex.Message, AppUtils.ToastType.Info);
        }
    }

    private async Task DeleteFlag()
    {
        try
        {
            if (flagId == null)
                return;

            // The first call passes true, and only its AffectedReservations counts are used, to
            // build the prompt. The call with false runs only after the user confirms.
            var countInfo = await AppUtils.ApiCall(async () => await AdminApi.DeleteAdminFlagAsync(flagId!.Value, true));
            
            // Missing counts become 0, so the prompt then only asks for confirmation.
            int reservationCount = countInfo?.AffectedReservations?.ReservationCount ?? 0;
            int futureCount = countInfo?.AffectedReservations?.FutureReservationCount ?? 0;

            // The message is assembled as HTML, so the user-entered label is encoded before it is
            // put between tags.
            var message = $"{L["Flags_DeleteConfirm"]} <strong>{WebUtility.HtmlEncode(Flag.Label)}</strong>?";
            if (reservationCount > 0 || futureCount > 0)
            {
                // For example, 5 reservations with 2 in the future appends "<strong>5</strong>
                // Reservations (<strong>2</strong> Future)" using the localized words.
                message += $"<br/><br/><strong>{reservationCount}</strong> {L["Reservations"]}";
                if (futureCount > 0)
                    message += $" (<strong>{futureCount}</strong> {L["Future"]})";
            }

            var result = await AppUtils.TxDialogInternal.ShowYesNo(
                L["Flags_Delete"],
                message,
                L["Delete"],
                L["Cancel"],
                "btn-danger"
            );

            if (result == TxDialog.Option.YES)
            {
                var change = await AppUtils.ApiCall(async () => await AdminApi.DeleteAdminFlagAsync(flagId!.Value, false));
                if (change != null && change.Success == true)
                {
                    // The delete response carries no list, so all flags are fetched again. This
                    // call skips the ApiCall wrapper, so any exception it throws goes to the catch
                    // below.
                    var allFlags = await AdminApi.GetAdminFlagsAsync();
                    var flagChange = new ResAdminFlagChange
                    {
                        Success = true,
                        Flags = allFlags
                    };
                    MBase!.SetResult(flagChange);
                }
                else
                {
                    await AppUtils.ShowToast(L["Error_Deleting"], change?.ErrorMessage ?? L["Unknown_Error"], AppUtils.ToastType.Info);
                }
            }
        }
        catch (Exception ex)
        {
            await AppUtils.ShowToast(L["Error_Deleting"], ex.Message, AppUtils.ToastType.Info);
        }
    }

    /// <summary>
    /// Produces two fixed entries followed by one "template-{Id}" entry per template, in their
    /// original order. When Templates is null, only the two fixed entries remain. These values
    /// match the strings the setter parses.
    /// </summary>
    private List<SelectOption<string>> TemplateOptions
    {
        get
        {
            var options = new List<SelectOption<string>>
            {
                new SelectOption<string>("", L["Flags_NoMessage"]),
                new SelectOption<string>("flagOnly", L["Flags_OnlyFlagName"])
            };
            
            var templateOptions = Templates?.Select(t => new SelectOption<string>($"template-{t.Id}", t.TemplateName)) 
                              ?? Enumerable.Empty<SelectOption<string>>();
            
            return options.Concat(templateOptions).ToList();
        }
    }

    /// <summary>
    /// Builds the same list as TemplateOptions, but as key-value pairs and without materializing
    /// it.
    /// </summary>
    private IEnumerable<KeyValuePair<string, string>> TemplateItems
    {
        get
        {
            var items = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("", L["Flags_NoMessage"]),
                new KeyValuePair<string, string>("flagOnly", L["Flags_OnlyFlagName"])
            };
            var templates = Templates?.Select(t => 
                new KeyValuePair<string, string>($"template-{t.Id}", t.TemplateName)) ?? Enumerable.Empty<KeyValuePair<string, string>>();
            return items.Concat(templates);
        }
    }
}
