/*
 * Lets an admin view and edit three groups of server settings: general admin settings,
 * communication settings and named times of day. LoadData fetches each group through
 * AppUtils.ApiCall and stores a JSON snapshot of it. HasChanges compares the live objects against
 * those snapshots to detect edits. Save sends only the groups that differ, then refreshes the
 * snapshots. Time-of-day rows are tracked per Id through the Set* handlers and MarkDirty. They are
 * normalized by DurationEditor and checked by IsValidTime before each row is sent.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ValreFen.Components.Services;
using ValreFen.Utils;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin
{
    public partial class AdmServerSettings : ComponentBase
    {
        [Inject] private LocalizationService L { get; set; } = default!;
        [Inject] private AppUtils AppUtils { get; set; } = default!;

        private bool isAccessGranted = false;
        private string passwordInput = "";
        private bool showPasswordError = false;

        /// <summary>
        /// Created in OnInitialized, which Blazor runs before OnInitializedAsync, so it exists
        /// before the first LoadData call uses it.
        /// </summary>
        private LoadMonitor IsLoading = default!;

        /// <summary>
        /// JSON snapshots of the last loaded or saved state. HasChanges and Save compare against
        /// these, so each must be refreshed whenever its object is replaced or saved.
        /// </summary>
        private string originalJsonAdmin = "";
        private string originalJsonComm = "";
        private string originalTimesJson = "";
        private AdminApi api = new AdminApi();

        private AdminSettings? adminSettings;
        private AdminCommunicationSettings? commSettings;

        private bool? CanEditTimeZone = false;
        /// <summary>
        /// Kept apart from commSettings, so a typed key never enters the comm snapshot. Any
        /// non-blank value counts as a pending change on its own.
        /// </summary>
        private string smsApiKeyInput = "";

        private List<ResAdminTimeOfDay>? timesOfDay;
        /// <summary>
        /// Ids of time-of-day rows edited since the last load. Save only sends these rows, not
        /// every row whose JSON differs.
        /// </summary>
        private HashSet<int> dirtyTimeIds = new HashSet<int>();

        protected override void OnInitialized()
        {
            IsLoading = new LoadMonitor(StateHasChanged);
        }

        protected override async Task OnInitializedAsync()
        {
            await LoadData();
        }

        private void CheckPassword()
        {
            var expectedPass = $"Selretor{DateTime.Now.Day:00}";
            if (passwordInput == expectedPass)
            {
                isAccessGranted = true;
                showPasswordError = false;
                _ = LoadData();
            }
            else
            {
                showPasswordError = true;
            }
        }

        /// <summary>
        /// A group counts as changed when its current serialization differs from its snapshot.
        /// Because of this, editing a field and then typing back the old value reads as unchanged.
        /// </summary>
        private bool HasChanges
        {
            get
            {
                if (adminSettings != null && JsonSerializer.Serialize(adminSettings) != originalJsonAdmin)
                    return true;
                if (commSettings != null && JsonSerializer.Serialize(commSettings) != originalJsonComm)
                    return true;
                if (!string.IsNullOrWhiteSpace(smsApiKeyInput))
                    return true;
                if (timesOfDay != null && JsonSerializer.Serialize(timesOfDay) != originalTimesJson)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Runs the three fetches in sequence, taking each snapshot right after its assignment. A
        /// null response becomes an empty object or list, so the snapshot and later comparisons
        /// always have a value. If a later fetch throws, earlier groups keep their newly loaded
        /// state and the error is shown as a toast.
        /// </summary>
        private async Task LoadData()
        {
            using (IsLoading.Begin())
            {
                try
                {
                    adminSettings = await AppUtils.ApiCall(async () =>
                    {
                        var loaded = await api.GetAdminSettingsAsync();
                        return loaded ?? new AdminSettings();
                    });
                    originalJsonAdmin = JsonSerializer.Serialize(adminSettings);

                    commSettings = await AppUtils.ApiCall(async () =>
                    {
                        var loaded = await api.GetAdminCommunicationSettingsAsync();
                        return loaded ?? new AdminCommunicationSettings();
                    });
                    originalJsonComm = JsonSerializer.Serialize(commSettings);

                    timesOfDay = await AppUtils.ApiCall(async () =>
                    {
                        var loaded = await api.GetAdminTimesOfDayAsync();
                        return loaded ?? new List<ResAdminTimeOfDay>();
                    });
                    originalTimesJson = JsonSerializer.Serialize(timesOfDay);
                    dirtyTimeIds.Clear();

                    // Pending edit state is discarded, so a reload drops any typed API key and
                    // unlocks nothing.
                    CanEditTimeZone = false;
                    smsApiKeyInput = "";
                }
                catch (Exception ex)
                {
                    await AppUtils.ShowToast(L["Error_Loading"], ex.Message, AppUtils.ToastType.Info);
                }
            }
        }

        private async Task Save()
        {
            using (IsLoading.Begin())
            {
                try
                {
                    // Admin settings are not re-fetched after the update. The snapshot is taken
                    // from the local object, so it matches exactly what was sent.
                    if (adminSettings != null && JsonSerializer.Serialize(adminSettings) != originalJsonAdmin)
                    {
                        ReqAdminSettings reqAdmin = new ReqAdminSettings
                        {
                            OnlineGastroId = adminSettings.OnlineGastroId,
                            OnlineServerName = adminSettings.OnlineServerName,
                            TimeZone = adminSettings.TimeZone,
                            EnableSmsNotifications = adminSettings.EnableSmsNotifications
                        };
                        
                        await AppUtils.ApiCall(async () =>
                        {
                            return await api.UpdateAdminSettingsAsync(reqAdmin);
                        });
                        await AppUtils.GetAdminSettingsAsync(true);
                        originalJsonAdmin = JsonSerializer.Serialize(adminSettings);
                    }

                    if (commSettings != null)
                    {
                        bool commMetaChanged = JsonSerializer.Serialize(commSettings) != originalJsonComm;
                        // An entered key alone is enough to trigger an update, even when no other
                        // comm field changed. A blank input is sent as null.
                        bool commSecretChanged = !string.IsNullOrWhiteSpace(smsApiKeyInput);

                        if (commMetaChanged || commSecretChanged)
                        {
                            ReqAdminCommunicationSettings reqComm = new ReqAdminCommunicationSettings
                            {
                                EmailReplyToEmail = commSettings.EmailReplyToEmail,
                                EmailSenderName = commSettings.EmailSenderName,
                                EmailLocalHostname = commSettings.EmailLocalHostname,
                                SmsCostCenter = commSettings.SmsCostCenter,
                                SmsSenderName = commSettings.SmsSenderName,
                                SmsApiKey = string.IsNullOrWhiteSpace(smsApiKeyInput) ? null : smsApiKeyInput
                            };

                            await AppUtils.ApiCall(async () =>
                            {
                                return await api.UpdateAdminCommunicationSettingsAsync(reqComm);
                            });

                            // Comm settings are re-read after the update, and the snapshot is
                            // rebuilt from the server copy rather than the local edits.
                            commSettings = await AppUtils.ApiCall(async () =>
                            {
                                var loaded = await api.GetAdminCommunicationSettingsAsync();
                                return loaded ?? new AdminCommunicationSettings();
                            });
                            originalJsonComm = JsonSerializer.Serialize(commSettings);
                            smsApiKeyInput = "";
                        }
                    }

                    if (timesOfDay != null && dirtyTimeIds.Count > 0)
                    {
                        // The ids are copied because the loop removes entries from dirtyTimeIds,
                        // and a HashSet cannot be modified while it is being enumerated.
                        var ids = dirtyTimeIds.ToList();
                        foreach (var id in ids)
                        {
                            var row = timesOfDay.FirstOrDefault(x => x.Id == id);
                            // Skips ids whose row is no longer in the list or has no Id.
                            if (row?.Id == null) continue;
                            row.Name = (row.Name ?? "").Trim();
                            row.StartTime = DurationEditor(row.StartTime);
                            row.EndTime = DurationEditor(row.EndTime);

                            // A failing row stops the whole save. Rows already sent have been
                            // removed from the dirty set, while the failing row and any later ones
                            // stay in it. The list is then not re-fetched.
                            if (string.IsNullOrWhiteSpace(row.Name) || !IsValidTime(row.StartTime) || !IsValidTime(row.EndTime))
                            {
                                await AppUtils.ShowToast(L["ServerSettings_ValidationError"], $"ID {row.Id}: HH:mm", AppUtils.ToastType.Info);
                                return;
                            }

                            ReqAdminTimeOfDay body = new ReqAdminTimeOfDay
                            {
                                Name = row.Name,
                                StartTime = row.StartTime,
                                EndTime = row.EndTime
                            };

                            await AppUtils.ApiCall(async () =>
                            {
                                return await api.UpdateAdminTimeOfDayAsync(body, row.Id!.Value.ToString());
                            });

                            dirtyTimeIds.Remove(id);
                        }

                        // The list is re-fetched only after every dirty row was sent. The snapshot
                        // is then rebuilt from the server copy.
                        timesOfDay = await AppUtils.ApiCall(async () =>
                        {
                            var loaded = await api.GetAdminTimesOfDayAsync();
                            return loaded ?? new List<ResAdminTimeOfDay>();
                        });
                        originalTimesJson = JsonSerializer.Serialize(timesOfDay);
                    }

                    CanEditTimeZone = false;
                    // The success toast appears only when nothing differs from the refreshed
                    // snapshots.
                    if (!HasChanges)
                    {
                        await AppUtils.ShowToast(L["Success"], L["Settings_Saved"], AppUtils.ToastType.Info);
                    }
                }
                catch (Exception ex)
                {
                    await AppUtils.ShowToast(L["Error_Saving"], ex.Message, AppUtils.ToastType.Info);
                }
            }
        }

        /// <summary>
        /// Accepts only zero-padded 24-hour times from 00:00 to 23:59. For example, "09:30" passes,
        /// while "9:30" and "24:00" fail.
        /// </summary>
        private static bool IsValidTime(string? s)
        {
            if (string.IsNullOrWhiteSpace(s)) return false;
            return Regex.IsMatch(s, @"^([01]\d|2[0-3]):[0-5]\d$");
        }

        private void SetName(ResAdminTimeOfDay row, string v) { if (row.Name != v) { row.Name = v; MarkDirty(row); } }
        private void SetStart(ResAdminTimeOfDay row, string v) { if (row.StartTime != v) { row.StartTime = v; MarkDirty(row); } }
        private void SetEnd(ResAdminTimeOfDay row, string v) { if (row.EndTime != v) { row.EndTime = v; MarkDirty(row); } }

        /// <summary>
        /// Rows without an Id are never added to the dirty set, so Save never sends their edits.
        /// They still show up in HasChanges through the JSON comparison.
        /// </summary>
        private void MarkDirty(ResAdminTimeOfDay row)
        {
            if (row.Id != null)
            {
                dirtyTimeIds.Add(row.Id.Value);
            }
            StateHasChanged();
        }

        /// <summary>
        /// Pads and clamps one- or two-digit hour:minute input. For example, "7:5" becomes "07:05"
        /// and "25:70" becomes "23:59". Any other text is returned trimmed but otherwise unchanged,
        /// so IsValidTime rejects it later.
        /// </summary>
        internal static string DurationEditor(string s)
        {
            s = (s ?? "").Trim();
            if (Regex.IsMatch(s, @"^\d{1,2}:\d{1,2}$"))
            {
                var parts = s.Split(':');
                // At most two digits reach int.Parse, so the parse cannot overflow. Clamping keeps
                // the hour in 0–23 and the minute in 0–59.
                int h = Math.Clamp(int.Parse(parts[0]), 0, 23);
                int m = Math.Clamp(int.Parse(parts[1]), 0, 59);
                return $"{h:00}:{m:00}";
            }
            return s;
        }
    }
}
