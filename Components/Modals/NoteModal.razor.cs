/*
 * Code-behind for a modal that creates, edits, moves and deletes a single dated note through
 * NotesApi. Show loads an editable copy plus an unchanged baseline and a target Date, then waits
 * on MBase, which SaveClicked and DeleteClicked complete via SetResult. Saving first checks the
 * target date for a different note and offers merge, overwrite or cancel. When the date was moved,
 * the note at its old date is deleted only after the update succeeds.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Modals
{
    public partial class NoteModal
    {
        [Inject] private IJSRuntime JS { get; set; }
        [Inject] private LocalizationService L { get; set; }
        [Inject] private AppUtils AppUtils { get; set; }

        /// <summary>
        /// Note is the working copy bound to the form, and OriginalNote is the baseline used for
        /// change detection and the save conflict check.
        /// </summary>
        private ModalBase<ResNote> MBase;
        private ResNote Note = new();
        private ResNote OriginalNote = new();
        /// <summary>
        /// Target date for saving, which can differ from Note.Date once date changes are allowed;
        /// Note.Date keeps the old date.
        /// </summary>
        private DateTime Date;

        private bool isNewNote;
        private bool isSaving;
        private bool isDeleting;
        private bool canChangeDate;

        /// <summary>
        /// Whitespace at the ends of the text is ignored, so "Hi " equals "Hi", and two null texts
        /// count as equal.
        /// </summary>
        public bool HasChanges()
        {
            return Note.Text?.Trim() != OriginalNote.Text?.Trim()
                || Note.Splash != OriginalNote.Splash;
        }
        public void ChangeDay(int delta)
        {
            if (!canChangeDate) return;
            // The new date is clamped to today, so with Date set to today a delta of -1 leaves it
            // unchanged.
            var newDate = Date.AddDays(delta);
            // Nie in die Vergangenheit verschieben
            Date = newDate < DateTime.Today ? DateTime.Today : newDate;
            StateHasChanged();
        }
        private async Task DeleteClicked()
        {
            var option = await AppUtils.TxDialogInternal.ShowYesNo(L["Notes_DeleteNote"], L["Notes_DeleteConfirm"], L["Yes"], L["No"], "btn-danger");
            // Both cancel and no abort, so only yes continues.
            if (option == TxDialog.Option.CANCEL) return;
            if (option == TxDialog.Option.NO) return;

            isDeleting = true;
            StateHasChanged();

            try
            {
                var response = await AppUtils.ApiCall(async () =>
                {
                    var api = new NotesApi();
                    // Deletes by Note.Date, the date the note was loaded with, not the possibly
                    // changed Date.
                    return await api.DeleteNoteAsync(Note.Date); // Löschen mit Datum
                });

                if (response.Success == true)
                {
                    await AppUtils.ShowToast(Note.Date, L["Notes_Deleted"], AppUtils.ToastType.Info);
                    // Without a returned note, the caller gets an empty note for Date, with empty
                    // text and splash off.
                    MBase.SetResult(response.Note ?? new ResNote(AppUtils.FormatTxDate(Date), "", false));
                }
                else
                {
                    await AppUtils.ShowToast(L["Notes_DeleteError"], response.ErrorMessage, AppUtils.ToastType.Info);
                }
            }
            catch (Exception e)
            {
                await AppUtils.ShowToast(L["Notes_DeleteError"], e.Message, AppUtils.ToastType.Info);
            }
            finally
            {
                isDeleting = false;
            }
        }
        /// <summary>
        /// Both branches take separate copies, so edits neither touch the caller's object nor the
        /// baseline; Date falls back from the parsed note date to fallbackDate to today.
        /// </summary>
        public async Task<ResNote> Show(ResNote? note, DateTime? fallbackDate = null, bool allowDateChange = false)
        {
            if (note == null)
            {
                Date = fallbackDate ?? DateTime.Today;
                Note = new ResNote(
                    AppUtils.FormatTxDate(Date),
                    "",
                    false
                );
                OriginalNote = Note.Copy();
                isNewNote = true;
                canChangeDate = allowDateChange;
            }
            else
            {
                Date = AppUtils.ParseTxDate(note.Date) ?? fallbackDate ?? DateTime.Today;
                Note = note.Copy();
                OriginalNote = note.Copy();
                isNewNote = false;
                canChangeDate = allowDateChange;
            }
            return await MBase.Show();
        }
        private async Task<bool> SaveClicked()
        {
            // Blocks a second save while one is in progress, such as a double click or a save from
            // OnBeforeCancel.
            if (isSaving) return false;

            if (string.IsNullOrWhiteSpace(Note.Text))
            {
                await AppUtils.ShowToast(L["Notes_SaveError"], L["Notes_EnterText"], AppUtils.ToastType.Info);
                return false;
            }

            isSaving = true;

            try
            {
                var existingNote = await AppUtils.ApiCall(async () =>
                {
                    var api = new NotesApi();
                    return await api.GetNoteAsync(AppUtils.FormatTxDate(Date));
                });

                // A note already stored at the target date whose text differs from the baseline
                // triggers a prompt. For a new note the baseline text is empty, so any existing
                // note with text triggers it.
                if (existingNote != null && existingNote.Text != OriginalNote.Text)
                {
                    // Merging puts the edited text first, then a newline, then the stored text.
                    var combinedText = Note.Text.Trim() + "\n" + existingNote.Text.Trim();
                    var message = string.Format(
                        L["Notes_ExistsConfirm"],
                        AppUtils.FormatUserDate(Date),
                        existingNote.Text,
                        Note.Text,
                        combinedText
                    );

                    var option = await AppUtils.TxDialogInternal.ShowYesNoCancel(L["Attention"], message, L["Notes_Merge"], L["Notes_Overwrite"], L["Cancel"], "");
                    if (option == TxDialog.Option.CANCEL)
                    {
                        StateHasChanged();
                        return false;
                    }

                    if (option == TxDialog.Option.YES)
                    {
                        // Yes merges the texts and turns splash on if either note had it. In both
                        // the merge and the overwrite case the stored note becomes the baseline.
                        OriginalNote = existingNote;
                        Note.Text = combinedText;
                        Note.Splash = Note.Splash == true || existingNote.Splash == true;
                    }
                    else if (option == TxDialog.Option.NO)
                    {
                        OriginalNote = existingNote;
                    }
                }

                var response = await AppUtils.ApiCall(async () =>
                {
                    var api = new NotesApi();

                    var reqNote = new ReqNote(null, null)
                    {
                        Text = Note.Text,
                        Splash = Note.Splash ?? false
                    };
                    return await api.UpdateNoteAsync(reqNote, AppUtils.FormatTxDate(Date));
                });

                if (response.Success != true)
                {
                    await AppUtils.ShowToast(L["Notes_SaveError"], response.ErrorMessage, AppUtils.ToastType.Info);
                    return false;
                }

                // falls Datum geändert wurde, Original-Note löschen
                if (canChangeDate && Note.Date != AppUtils.FormatTxDate(Date) && !isNewNote)
                {
                    // Runs only after the update at the new date has succeeded, and only for an
                    // existing note whose date was moved.
                    var deleteResponse = await AppUtils.ApiCall(async () =>
                    {
                        var api = new NotesApi();
                        return await api.DeleteNoteAsync(Note.Date); // Original-Datum löschen
                    });

                    if (deleteResponse?.Success != true)
                    {
                        await AppUtils.ShowToast(L["Notes_SaveError"], deleteResponse?.ErrorMessage, AppUtils.ToastType.Info);
                        return false;
                    }
                }

                await AppUtils.ShowToast(L["Notes_Saved"], L["Notes_SavedFor"] + " " + AppUtils.FormatUserDate(Date), AppUtils.ToastType.Info);
                // Completes the modal with the note the server returned for the saved date.
                MBase.SetResult(response.Note);
                return true;
            }
            catch (Exception ex)
            {
                await AppUtils.ShowToast(L["Notes_SaveError"], ex.Message, AppUtils.ToastType.Info);
                return false;
            }
            finally
            {
                // Reset in finally, so an exception or an early return still unlocks saving and
                // refreshes the form.
                isSaving = false;
                StateHasChanged();
            }
        }


        private async Task ShowSplashTooltip()
        {
            await AppUtils.ShowTooltip("splashInfo", "Aktivieren Sie 'Splash', um die Notiz als Popup im Belegungsplan anzuzeigen.");
        }

        // Wird vor dem Schließen aufgerufen (Abbrechen button)
        private async Task<bool> OnBeforeCancel()
        {
            // Because && binds tighter than ||, a date move counts only when date changes are
            // allowed, while any difference from the baseline counts on its own.
            var hasChanges = canChangeDate && AppUtils.FormatTxDate(Date) != Note.Date || !Note.Equals(OriginalNote);
            if (!hasChanges)
                return true;

            var option = await AppUtils.TxDialogInternal.ShowYesNoCancel(L["UnsavedChanges"], L["Notes_SaveBeforeClose"], L["Yes"], L["No"]);
            if (option == TxDialog.Option.NO)
                return true;
            if (option == TxDialog.Option.CANCEL)
                return false;
            // After the save attempt false is returned either way, so this close path does not
            // close the modal itself; a successful save completes it through SetResult.
            await SaveClicked();
            return false;
        }
    }
}
