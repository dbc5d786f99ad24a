/*
 * Edits a reservation in a Blazor modal. Free-text contact input is split into email, phone (area
 * code plus local number), salutation and names, and the area code is matched against the
 * configured area-code list. Time, date, party-size, flag, table and hotel-room edits change the
 * bound Reservation, are checked through ReservationService, and then refresh the state. The
 * current values are compared with OriginalReservation and OriginalContact to find unsaved changes
 * and changes that matter for a series. Admin settings decide which optional fields are shown.
 */
using Microsoft.AspNetCore.Components;
using ValreFen.Components.Controls;
using ValreFen.Components.Helper;
using ValreFen.Components.Services;
using ValreFen.Utils;
using ObveVik.Model;
using System.Linq;
using System.Text.RegularExpressions;
using Blazored.LocalStorage;

namespace ValreFen.Components.Modals;

public partial class EditReservationModal : ComponentBase
{
	/// <summary>
	/// Email and phone are overwritten when found, but salutation and names are only filled where
	/// the contact field is still empty. Email is taken out first, then phone, so that neither part
	/// is later read as part of a name.
	/// </summary>
	private static void ParseContactString(string input, ResPhoneAreaCodes areaCodes, ResContact contact)
	{
		string text = input;

		Match match = RxEmail.Match(text);
		if (match.Success)
		{
			contact.Email = match.Value;
			// The matched email is removed from the text so its digits cannot be caught by the
			// phone pattern.
			text = text.Remove(match.Index, match.Length).Trim();
		}

		Match phoneMatch = RxPhone.Match(text);
		if (phoneMatch.Success)
		{
			string rawNumber = phoneMatch.Value;
			text = text.Remove(phoneMatch.Index, phoneMatch.Length).Trim();
			NormalizePhoneGeneric(rawNumber, areaCodes, out var area, out var local);

			// The normalized area may not be in the configured list, so it is replaced by a code
			// that is.
			string validatedArea = ResolveAreaToExisting(area, areaCodes);
			contact.MobileAreaCode = validatedArea ?? "";
			contact.MobileNationalNumber = local ?? "";
		}

		// Collapses whitespace, turns separator characters and the spaces around them into one
		// space, then collapses again.
		text = Regex.Replace(text, @"\s{2,}", " ").Trim();
		text = Regex.Replace(text, @"\s*([,;/|-])\s*", " ");
		text = Regex.Replace(text, @"\s{2,}", " ").Trim();
		if (string.IsNullOrWhiteSpace(text))
		{
			return;
		}
		// The first salutation that matches as a prefix wins, so the list order matters. The match
		// ignores case, but the list's own spelling is stored.
		string[] candidates = Salutations;
		foreach (string salutation in candidates)
		{
			if (text.StartsWith(salutation, StringComparison.OrdinalIgnoreCase))
			{
				contact.Salutation = salutation;
				text = text.Substring(salutation.Length).Trim();
				break;
			}
		}
		if (text.Contains(','))
		{
			string[] nameParts = text.Split(new char[1] { ',' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
			if (nameParts.Length >= 1 && string.IsNullOrWhiteSpace(contact.LastName))
			{
				contact.LastName = nameParts[0];
			}
			if (nameParts.Length >= 2 && string.IsNullOrWhiteSpace(contact.FirstName))
			{
				contact.FirstName = nameParts[1];
			}
			return;
		}
		// The first word becomes the last name and the rest becomes the first name. For example,
		// "Meier Anna Lena" gives LastName "Meier" and FirstName "Anna Lena".
		string[] words = text.Split(new char[1] { ' ' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
		if (words.Length == 1)
		{
			if (string.IsNullOrWhiteSpace(contact.LastName))
			{
				contact.LastName = words[0];
			}
		}
		else if (words.Length >= 2)
		{
			if (string.IsNullOrWhiteSpace(contact.LastName))
			{
				contact.LastName = words[0];
			}
			if (string.IsNullOrWhiteSpace(contact.FirstName))
			{
				contact.FirstName = string.Join(' ', words.Skip(1));
			}
		}
	}

	/// <summary>
	/// Returns the parsed area if it is configured, else the default if it is configured, else the
	/// first configured code, or "" when none are configured. With known ["030","040"], parsed
	/// "089" and default "040", the result is "040".
	/// </summary>
	private static string ResolveAreaToExisting(string parsedArea, ResPhoneAreaCodes areaCodes)
	{
		List<string> knownAreas = (from x in areaCodes?.AreaCodes ?? new List<ResPhoneAreaCode>()
		select x?.PhoneAreaCode into v
		where !string.IsNullOrWhiteSpace(v)
		select v).ToList();
		if (knownAreas.Count == 0)
		{
			return "";
		}
		if (!string.IsNullOrWhiteSpace(parsedArea) && knownAreas.Contains(parsedArea))
		{
			return parsedArea;
		}
		string defaultAreaCode = areaCodes?.DefaultAreaCode?.PhoneAreaCode;
		if (!string.IsNullOrWhiteSpace(defaultAreaCode) && knownAreas.Contains(defaultAreaCode))
		{
			return defaultAreaCode;
		}
		return knownAreas[0];
	}

	private static void NormalizePhoneGeneric(string input, ResPhoneAreaCodes areaCodes, out string area, out string local)
	{
		string defaultAreaCode = areaCodes?.DefaultAreaCode?.PhoneAreaCode ?? "";
		IEnumerable<string> knownNational = from x in areaCodes?.AreaCodes ?? new List<ResPhoneAreaCode>()
		select x.PhoneAreaCode into s
		where !string.IsNullOrWhiteSpace(s)
		select s;
		NormalizePhoneGeneric_IntlAware(input, defaultAreaCode, knownNational, out area, out local);
	}

	/// <summary>
	/// Has two paths. A number starting with "+" or "00" is split into a country code and the rest.
	/// Otherwise the longest known national prefix is taken after a trunk zero is ensured, with the
	/// default area code as the fallback.
	/// </summary>
	private static void NormalizePhoneGeneric_IntlAware(string input, string defaultAreaCode, IEnumerable<string> knownNationalAreaCodes, out string area, out string local)
	{
		area = "";
		local = "";
		if (string.IsNullOrWhiteSpace(input))
		{
			return;
		}
		// Keeps only digits and '+', so "+49 (171) 123" becomes "+49171123".
		string cleaned = new string(input.Where((char ch) => char.IsDigit(ch) || ch == '+').ToArray());
		bool hasPlus = cleaned.StartsWith("+");
		bool hasDoubleZero = cleaned.StartsWith("00");
		HashSet<string> known = new HashSet<string>((knownNationalAreaCodes ?? Enumerable.Empty<string>()).Where((string s) => !string.IsNullOrWhiteSpace(s)).Select((string s) => s.Trim()));
		if (hasPlus || hasDoubleZero)
		{
			string international = (hasPlus ? cleaned.Substring(1, cleaned.Length - 1) : cleaned.Substring(2, cleaned.Length - 2));
			string defaultCountry = ExtractCountryDigits(defaultAreaCode);
			string country = "";
			string national = international;
			// The default country is preferred when at least six digits remain after it. With
			// default "+49", "+491711234567" gives area "+49" and local "1711234567".
			if (!string.IsNullOrEmpty(defaultCountry) && international.StartsWith(defaultCountry, StringComparison.Ordinal) && international.Length - defaultCountry.Length >= 6)
			{
				country = defaultCountry;
				national = international.Substring(defaultCountry.Length, international.Length - defaultCountry.Length);
			}
			else
			{
				// Tries country lengths of 2, then 3, then 1, and stops at the first that leaves
				// at least six digits. "4412345678" gives "44" and "12345678". "3312345" gives "3"
				// and "312345", because 2 or 3 digits would leave too few.
				int[] prefixLengths = new int[3] { 2, 3, 1 };
				foreach (int length in prefixLengths)
				{
					if (international.Length <= length)
					{
						continue;
					}
					string candidateCountry = international.Substring(0, length);
					string rest = international.Substring(length, international.Length - length);
					if (rest.Length >= 6)
					{
						country = candidateCountry;
						national = rest;
						break;
					}
				}
				// When no length leaves six digits but there are at least two, the first digit is
				// used as the country.
				if (string.IsNullOrEmpty(country) && international.Length >= 2)
				{
					country = international.Substring(0, 1);
					national = international.Substring(1, international.Length - 1);
				}
			}
			// The area keeps the prefix style that was typed, so "0044…" gives "0044" and "+44…"
			// gives "+44". A bare "+" gives an empty area and an empty local number.
			area = (string.IsNullOrEmpty(country) ? "" : (hasDoubleZero ? ("00" + country) : ("+" + country)));
			local = national;
			return;
		}
		string digits = new string(input.Where(char.IsDigit).ToArray());
		// Adds a trunk zero so that a configured code such as "030" also matches input typed as
		// "30123456".
		string withTrunk = (digits.StartsWith("0") ? digits : ("0" + digits));
		if (known.Count > 0)
		{
			// Checks the longest prefix first, so with known "03" and "030", "030123456" gives
			// area "030" and local "123456". If the whole number is a code, the local part becomes
			// the digits without leading zeros.
			for (int len = withTrunk.Length; len >= 1; len--)
			{
				string prefix = withTrunk.Substring(0, len);
				if (!known.Contains(prefix))
				{
					continue;
				}
				area = prefix;
				string remainder = withTrunk.Substring(len, withTrunk.Length - len);
				local = (string.IsNullOrEmpty(remainder) ? digits.TrimStart('0') : remainder);
				return;
			}
		}
		// Without a known match, the default area is used and removed from the front if present.
		// With default "030", "0301234" gives "1234", while "0891234" gives area "030" and local
		// "891234".
		area = defaultAreaCode ?? "";
		if (!string.IsNullOrEmpty(area) && withTrunk.StartsWith(area, StringComparison.Ordinal))
		{
			local = withTrunk.Substring(area.Length, withTrunk.Length - area.Length);
			if (string.IsNullOrEmpty(local))
			{
				local = digits.TrimStart('0');
			}
		}
		else
		{
			local = digits.TrimStart('0');
		}
	}

	/// <summary>
	/// Reduces a default area code to 1–3 country digits, or "" when it looks national. "+49" and
	/// "0049" give "49", "030" gives "", "01" gives "1", and "+4930" gives "" because four digits
	/// is too long.
	/// </summary>
	private static string ExtractCountryDigits(string s)
	{
		if (string.IsNullOrWhiteSpace(s))
		{
			return "";
		}
		string text = new string(s.Where((char ch) => char.IsDigit(ch) || ch == '+').ToArray());
		if (text.StartsWith("+"))
		{
			text = text.Substring(1, text.Length - 1);
		}
		if (text.StartsWith("00"))
		{
			text = text.Substring(2, text.Length - 2);
		}
		if (text.Length >= 3 && text.StartsWith("0"))
		{
			return "";
		}
		text = text.TrimStart('0');
		if (text.Length >= 1 && text.Length <= 3)
		{
			return text;
		}
		return "";
	}

	/// <summary>
	/// A null result from the room modal leaves the current room ids unchanged.
	/// </summary>
	private async Task ShowHotelRoomSelectionModal()
	{
		if (Reservation != null)
		{
			List<string> selectedIds = await hotelRoomSelectionModal.Show(Reservation.HotelRoomIds);
			if (selectedIds != null)
			{
				Reservation.HotelRoomIds = selectedIds;
			}
		}
	}

	/// <summary>
	/// Returns "Unit – Room" for the first unit containing the id, or the raw id if no unit
	/// contains it.
	/// </summary>
	private string GetHotelRoomName(string roomId)
	{
		foreach (ResHotelUnit hotelUnit in hotelUnits ?? new List<ResHotelUnit>())
		{
			ResHotelRoom room = hotelUnit.HotelRooms?.FirstOrDefault((ResHotelRoom r) => r.Id?.ToString() == roomId);
			if (room != null)
			{
				return hotelUnit.UnitName + " – " + room.HotelRoomName;
			}
		}
		return roomId;
	}

	/// <summary>
	/// An unparsable stored date reads as today. Writing the property reformats the date into the
	/// stored text form and triggers a state refresh.
	/// </summary>
	private DateTime ParsedDate
	{
		get => AppUtils.ParseTxDate(Reservation.Date) ?? DateTime.Today;
		set
		{
			Reservation.Date = AppUtils.FormatTxDate(value);
			UpdateReservationStateAsync(); // UI aktualisieren
		}
	}

	/// <summary>
	/// Moves the start time and keeps the old duration. With 18:00–20:00 moved to 19:00, the
	/// proposed end is 21:00, which is then clamped to the available end times. Both the new start
	/// and the current end must parse, or a toast is shown and nothing changes.
	/// </summary>
	private async Task HandleStartTimeChange(ChangeEventArgs e)
	{
		string newStart = e.Value?.ToString() ?? "";
		if (!DateTime.TryParse(newStart, out var startTime) || !DateTime.TryParse(Reservation.EndTime, out var endTime))
		{
			await AppUtils.ShowToast(L["Error"], L["Res_InvalidTime"], AppUtils.ToastType.Info);
			return;
		}
		// The duration must be computed before StartTime is overwritten, because it reads the
		// previous start.
		var delta = endTime - DateTime.Parse(Reservation.StartTime); // alter Abstand bleibt erhalten
		Reservation.StartTime = newStart;

		var proposed = startTime + delta;              
		var clampedEnd = ReservationService.ClampTime(proposed, availableEndTimes);
		// The end time is stored as 24-hour "HH:mm" text.
		Reservation.EndTime = clampedEnd.ToString("HH:mm"); 
		ReservationService.EnsureEndAfterStart(Reservation, availableTimes);
		await UpdateReservationStateAsync();
	}

	private async Task HandleEndTimeChange(ChangeEventArgs e)
	{
		Reservation.EndTime = e.Value?.ToString() ?? "";
		ReservationService.EnsureEndAfterStart(Reservation, availableTimes);
		await UpdateReservationStateAsync();
	}
	/// <summary>
	/// Errors from the service are shown as a toast instead of being passed on. The end-after-start
	/// check here uses the end-time list.
	/// </summary>
	private async Task AdjustTime(int minutes)
	{
		try
		{
			await ReservationService.AdjustTime(Reservation, availableTimes, minutes);
			ReservationService.EnsureEndAfterStart(Reservation, availableEndTimes);
			await UpdateReservationStateAsync();
		}
		catch (Exception ex)
		{
			await AppUtils.ShowToast(L["Error"], ex.Message, AppUtils.ToastType.Info);
		}
	}
	private async Task HandleDateChanged(DateTime newDate)
	{
		// Setting ParsedDate writes the formatted date and starts the refresh inside its setter.
		ParsedDate = newDate;
		ReservationService.EnsureEndAfterStart(Reservation, availableTimes);
		await Task.CompletedTask;
	}

	private void AdjustNumPeople(int adjustment)
	{
		// Null counts as 1 and the result never drops below 1. For example, null with -1 gives
		// Max(1, 0) = 1.
		Reservation.NumPeople = Math.Max(1, (Reservation.NumPeople ?? 1) + adjustment);
	}

	/// <summary>
	/// Toggles by Id, so another instance with the same Id removes the existing entry. A null list
	/// is created first.
	/// </summary>
	private void ToggleFlag(ResFlag flag)
	{
		Reservation.Flags ??= new List<ResFlag>();
		int index = Reservation.Flags.FindIndex((ResFlag f) => f.Id == flag.Id);
		if (index >= 0)
		{
			Reservation.Flags.RemoveAt(index);
			return;
		}
		Reservation.Flags.Add(flag);
	}

	private async Task ShowTableSelectionModal()
	{
		await ShowTableSelectionModal("tables");
	}

	private async Task ShowRoomPreferenceModal()
	{
		await ShowTableSelectionModal("roompreference");
	}

	/// <summary>
	/// Room preferences come back as ids and are mapped to availableRooms. Ids with no matching
	/// room are dropped.
	/// </summary>
	private async Task ShowTableSelectionModal(string initialTab)
	{
		TableSelectionModal.TableSelectionResult tableSelectionResult = await tableSelectionModal.Show(Reservation, initialTab);
		if (tableSelectionResult != null)
		{
			Reservation.Tables = tableSelectionResult.Tables;
			Reservation.TablesAlternative = tableSelectionResult.TablesAlternative;
			Reservation.RoomPreference = (from id in tableSelectionResult.RoomPreference
				select availableRooms.FirstOrDefault((ResRoom r) => r.Id == id) into room
				where room != null
				select room).Select((ResRoom room) => room.ToResRoomInfo()).ToList();
		}
	}

	private void HandleSelectionConfirmed((List<ResTable> Tables, List<ResTable> TablesAlternative, List<string> RoomPreference) Selection)
	{
	}

	/// <summary>
	/// With no tables, shows the localized waiting-list label instead of an empty string.
	/// </summary>
	private string GetTableNames()
	{
		if (Reservation.Tables != null && Reservation.Tables.Any())
		{
			return string.Join(", ", Reservation.Tables.Select((ResTable table) => table.Name));
		}
		return L["WaitingList"];
	}

	private async Task OnSaveButtonClicked()
	{
		await SaveReservation(confirm_after_save: false);
	}

	/// <summary>
	/// The flag is reset in finally, so it clears after a failure too.
	/// </summary>
	private async Task OnAutoAssignClicked()
	{
		isAutoAssigning = true;
		try
		{
			await ReservationService.AutoAssignAsync(Reservation, false);
			await UpdateReservationStateAsync();
		}
		catch (Exception ex)
		{
			await AppUtils.ShowToast(L["Error"], ex.Message, AppUtils.ToastType.Info);
		}
		finally
		{
			isAutoAssigning = false;
		}
	}

	/// <summary>
	/// Returns true when the modal may close. It closes with no changes or on "No". It stays open
	/// on "Cancel". On "Yes" it saves and returns false.
	/// </summary>
	private async Task<bool> OnBeforeCancel()
	{
		if (Reservation.Equals(OriginalReservation) && Reservation.Contact.Equals(OriginalContact))
		{
			return true;
		}
		var result = await AppUtils.TxDialogInternal.ShowYesNoCancel(L["Res_UnsavedChanges"], L["Res_SaveBeforeClose"], L["Yes"], L["No"], "", "");
		if (result == TxDialog.Option.NO)
		{
			return true;
		}
		if (result == TxDialog.Option.CANCEL)
		{
			return false;
		}
		await OnSaveButtonClicked();
		return false;
	}

	/// <summary>
	/// Counts as 0 when no reservation is loaded.
	/// </summary>
	private int Pax => Reservation?.NumPeople ?? 0;

	/// <summary>
	/// Required only when the rule applies to this party size, the email is empty, and the mobile
	/// number is incomplete (area or number missing).
	/// </summary>
	private bool IsEmailOrMobileRequired =>
		AppUtils.IsMandatory("email_or_mobile_number", Pax)
		&& string.IsNullOrWhiteSpace(Reservation?.Contact?.Email)
		&& (string.IsNullOrWhiteSpace(Reservation?.Contact?.MobileAreaCode)
			|| string.IsNullOrWhiteSpace(Reservation?.Contact?.MobileNationalNumber));

	/// <summary>
	/// This flag and the other Show… flags below read false when the settings or the setting are
	/// missing.
	/// </summary>
	private bool ShowSalutation
	{
		get
		{
			AdminSettings? settings = adminSettings;
			if (settings == null)
			{
				return false;
			}
			return settings.ShowSalutationInInputArea ?? false;
		}
	}

	private bool ShowCompany
	{
		get
		{
			AdminSettings? settings = adminSettings;
			if (settings == null)
			{
				return false;
			}
			return settings.ShowCompanyInInputArea ?? false;
		}
	}

	private bool ShowBirthday
	{
		get
		{
			AdminSettings? settings = adminSettings;
			if (settings == null)
			{
				return false;
			}
			return settings.ShowBirthdayInInputArea ?? false;
		}
	}

	/// <summary>
	/// The date 1900-01-01 counts as no birthday and becomes null.
	/// </summary>
	private DateTime? ParseBirthday(string birthday)
	{
		DateTime? result = AppUtils.ParseTxDate(birthday);
		DateTime? parsed = result;
		DateTime emptyDate = new DateTime(1900, 1, 1);
		if (parsed.HasValue && parsed.GetValueOrDefault() == emptyDate)
		{
			result = null;
		}
		return result;
	}

	private bool ShowHotelRooms
	{
		get
		{
			AdminSettings? settings = adminSettings;
			if (settings == null)
			{
				return false;
			}
			return settings.ShowHotelRoomsInInputArea ?? false;
		}
	}

	private bool ShowKidsChairs
	{
		get
		{
			AdminSettings? settings = adminSettings;
			if (settings == null)
			{
				return false;
			}
			return settings.ShowChildrenChairsInInputArea ?? false;
		}
	}

	/// <summary>
	/// For a reservation outside a series, returns true when the chosen dates go beyond its own
	/// date: two dates, or one date that differs from it. For a series, returns true when the date
	/// set differs from the original set.
	/// </summary>
	private bool HasNewSeriesDates
	{
		get
		{
			bool result;
			ResReservation? reservation = Reservation;
			if (reservation == null || !reservation.IsPartOfSeries.GetValueOrDefault())
			{
				if (seriesDates.Any())
				{
					DateTime? parsedDate = AppUtils.ParseTxDate(Reservation?.Date);
					if (!parsedDate.HasValue)
					{
						result = seriesDates.Count > 0;
					}
					else
					{
						var dateTimeValue = parsedDate.Value;
						result = seriesDates.Count > 1 || !seriesDates.Contains(dateTimeValue);
					}
				}
				else
				{
					result = false;
				}
			}
			else
			{
				result = !seriesDates.SetEquals(originalSeriesDates);
			}
			return result;
		}
	}

	/// <summary>
	/// Returns true if any listed field differs from the original. Hotel room ids are checked last.
	/// Date and contact are not compared.
	/// </summary>
	private bool HasSeriesRelevantChanges()
	{
		if (Reservation == null || OriginalReservation == null)
		{
			return false;
		}
		if (OriginalReservation.StartTime == Reservation.StartTime && OriginalReservation.EndTime == Reservation.EndTime && OriginalReservation.NumPeople == Reservation.NumPeople && OriginalReservation.NumChildren == Reservation.NumChildren && OriginalReservation.Note == Reservation.Note && OriginalReservation.IsRequest == Reservation.IsRequest && TablesEqual(Reservation.Tables, OriginalReservation.Tables) && TablesEqual(Reservation.TablesAlternative, OriginalReservation.TablesAlternative) && FlagsEqual(Reservation.Flags, OriginalReservation.Flags) && RoomPreferencesEqual(Reservation.RoomPreference, OriginalReservation.RoomPreference))
		{
			return !HotelRoomIdsEqual(Reservation.HotelRoomIds, OriginalReservation.HotelRoomIds);
		}
		return true;
	}

	/// <summary>
	/// Compares by sorted Id, so order does not matter but duplicates do. A null list equals an
	/// empty list. The three helpers below follow the same rule.
	/// </summary>
	private static bool TablesEqual(List<ResTable>? a, List<ResTable>? b)
	{
		List<string> left = (from t in a ?? new List<ResTable>()
			select t.Id into x
			orderby x
			select x).ToList();
		List<string> right = (from t in b ?? new List<ResTable>()
			select t.Id into x
			orderby x
			select x).ToList();
		return left.SequenceEqual(right);
	}

	private static bool FlagsEqual(List<ResFlag>? a, List<ResFlag>? b)
	{
		List<int?> left = (from f in a ?? new List<ResFlag>()
			select f.Id into x
			orderby x
			select x).ToList();
		List<int?> right = (from f in b ?? new List<ResFlag>()
			select f.Id into x
			orderby x
			select x).ToList();
		return left.SequenceEqual(right);
	}

	private static bool RoomPreferencesEqual(List<ResRoomInfo>? a, List<ResRoomInfo>? b)
	{
		List<string> left = (from r in a ?? new List<ResRoomInfo>()
			select r.Id into x
			orderby x
			select x).ToList();
		List<string> right = (from r in b ?? new List<ResRoomInfo>()
			select r.Id into x
			orderby x
			select x).ToList();
		return left.SequenceEqual(right);
	}

	private static bool HotelRoomIdsEqual(List<string>? a, List<string>? b)
	{
		List<string> left = (a ?? new List<string>()).OrderBy((string x) => x).ToList();
		List<string> right = (b ?? new List<string>()).OrderBy((string x) => x).ToList();
		return left.SequenceEqual(right);
	}

	/// <summary>
	/// Reads and writes the birthday as invariant "yyyy-MM-dd". Unparsable text reads as null, and
	/// setting null stores null.
	/// </summary>
	private DateTime? BirthdayDate
	{
		get
		{
			string value = Reservation?.Contact?.Birthday ?? "";
			if (!DateTime.TryParseExact(value, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var result))
			{
				return null;
			}
			return result;
		}
		set
		{
			Reservation.Contact.Birthday = value?.ToString("yyyy-MM-dd");
		}
	}

	/// <summary>
	/// Skips rooms without an Id. Uses the Id as the value and the same "Unit – Room" label that
	/// GetHotelRoomName builds.
	/// </summary>
	private List<SelectOption<string>> HotelRoomSelectOptions =>
		(from u in hotelUnits ?? new List<ResHotelUnit>()
		from r in (u.HotelRooms ?? new List<ResHotelRoom>()).Where((ResHotelRoom r) => r.Id.HasValue)
		select new SelectOption<string>(r.Id.Value.ToString(), u.UnitName + " – " + r.HotelRoomName)).ToList();
}
