namespace ValreFen.Resources.Strings {
    internal partial class Resources {
        
        internal static string Res_IncludingPast {
            get {
                return ResourceManager.GetString("Res_IncludingPast", resourceCulture);
            }
        }
        
        internal static string Res_InvalidTime {
            get {
                return ResourceManager.GetString("Res_InvalidTime", resourceCulture);
            }
        }
        
        internal static string Res_KidsChairs {
            get {
                return ResourceManager.GetString("Res_KidsChairs", resourceCulture);
            }
        }
        
        internal static string Res_Lock {
            get {
                return ResourceManager.GetString("Res_Lock", resourceCulture);
            }
        }
        
        internal static string Res_Locks {
            get {
                return ResourceManager.GetString("Res_Locks", resourceCulture);
            }
        }
        
        internal static string Res_Log {
            get {
                return ResourceManager.GetString("Res_Log", resourceCulture);
            }
        }
        
        internal static string Res_MakeAltMain {
            get {
                return ResourceManager.GetString("Res_MakeAltMain", resourceCulture);
            }
        }
        
        internal static string Res_MakeAltMainConfirm {
            get {
                return ResourceManager.GetString("Res_MakeAltMainConfirm", resourceCulture);
            }
        }
        
        internal static string Res_MakeAltMainMessage {
            get {
                return ResourceManager.GetString("Res_MakeAltMainMessage", resourceCulture);
            }
        }
        
        internal static string Res_MakeAltMainTitle {
            get {
                return ResourceManager.GetString("Res_MakeAltMainTitle", resourceCulture);
            }
        }
        
        internal static string Res_Minus15Min {
            get {
                return ResourceManager.GetString("Res_Minus15Min", resourceCulture);
            }
        }
        
        internal static string Res_MinusDay {
            get {
                return ResourceManager.GetString("Res_MinusDay", resourceCulture);
            }
        }
        
        internal static string Res_MinusPerson {
            get {
                return ResourceManager.GetString("Res_MinusPerson", resourceCulture);
            }
        }
        
        internal static string Res_MissingFieldsMessage {
            get {
                return ResourceManager.GetString("Res_MissingFieldsMessage", resourceCulture);
            }
        }
        
        internal static string Res_MissingFieldsTitle {
            get {
                return ResourceManager.GetString("Res_MissingFieldsTitle", resourceCulture);
            }
        }
        
        internal static string Res_Move {
            get {
                return ResourceManager.GetString("Res_Move", resourceCulture);
            }
        }
        
        internal static string Res_MovedToWaitingList {
            get {
                return ResourceManager.GetString("Res_MovedToWaitingList", resourceCulture);
            }
        }
        
        internal static string Res_MoveToWaitingList {
            get {
                return ResourceManager.GetString("Res_MoveToWaitingList", resourceCulture);
            }
        }
        
        internal static string Res_NewReservation {
            get {
                return ResourceManager.GetString("Res_NewReservation", resourceCulture);
            }
        }
        
        internal static string Res_NoEmailAddress {
            get {
                return ResourceManager.GetString("Res_NoEmailAddress", resourceCulture);
            }
        }
        
        internal static string Res_NoFunctionData {
            get {
                return ResourceManager.GetString("Res_NoFunctionData", resourceCulture);
            }
        }
        
        internal static string Res_NoLogEntries {
            get {
                return ResourceManager.GetString("Res_NoLogEntries", resourceCulture);
            }
        }
        
        internal static string Res_NoPaymentFound {
            get {
                return ResourceManager.GetString("Res_NoPaymentFound", resourceCulture);
            }
        }
        
        internal static string Res_NoReservations {
            get {
                return ResourceManager.GetString("Res_NoReservations", resourceCulture);
            }
        }
        
        internal static string Res_NoResultsFor {
            get {
                return ResourceManager.GetString("Res_NoResultsFor", resourceCulture);
            }
        }
        
        internal static string Res_NoResultsInPeriod {
            get {
                return ResourceManager.GetString("Res_NoResultsInPeriod", resourceCulture);
            }
        }
        
        internal static string Res_NoResultsOnDate {
            get {
                return ResourceManager.GetString("Res_NoResultsOnDate", resourceCulture);
            }
        }
        
        internal static string Res_NoShowFee {
            get {
                return ResourceManager.GetString("Res_NoShowFee", resourceCulture);
            }
        }
        
        internal static string Res_NoShowFeeError {
            get {
                return ResourceManager.GetString("Res_NoShowFeeError", resourceCulture);
            }
        }
        
        internal static string Res_NoShowFeeMessage {
            get {
                return ResourceManager.GetString("Res_NoShowFeeMessage", resourceCulture);
            }
        }
        
        internal static string Res_NoShowFeeNo {
            get {
                return ResourceManager.GetString("Res_NoShowFeeNo", resourceCulture);
            }
        }
        
        internal static string Res_NoShowFeeTitle {
            get {
                return ResourceManager.GetString("Res_NoShowFeeTitle", resourceCulture);
            }
        }
        
        internal static string Res_NoShowFeeYes {
            get {
                return ResourceManager.GetString("Res_NoShowFeeYes", resourceCulture);
            }
        }
        
        internal static string Res_NoTableFound {
            get {
                return ResourceManager.GetString("Res_NoTableFound", resourceCulture);
            }
        }
        
        internal static string Res_NoteContact {
            get {
                return ResourceManager.GetString("Res_NoteContact", resourceCulture);
            }
        }
        
        internal static string Res_NoteExists {
            get {
                return ResourceManager.GetString("Res_NoteExists", resourceCulture);
            }
        }
        
        internal static string Res_NoteFor {
            get {
                return ResourceManager.GetString("Res_NoteFor", resourceCulture);
            }
        }
        
        internal static string Res_NoteReservation {
            get {
                return ResourceManager.GetString("Res_NoteReservation", resourceCulture);
            }
        }
        
        internal static string Res_OClock {
            get {
                return ResourceManager.GetString("Res_OClock", resourceCulture);
            }
        }
        
        internal static string Res_OnlineReservations {
            get {
                return ResourceManager.GetString("Res_OnlineReservations", resourceCulture);
            }
        }
        
        internal static string Res_PaymentDeposited {
            get {
                return ResourceManager.GetString("Res_PaymentDeposited", resourceCulture);
            }
        }
        
        internal static string Res_PaymentDepositedTooltip {
            get {
                return ResourceManager.GetString("Res_PaymentDepositedTooltip", resourceCulture);
            }
        }
        
        internal static string Res_PaymentLoadError {
            get {
                return ResourceManager.GetString("Res_PaymentLoadError", resourceCulture);
            }
        }
        
        internal static string Res_PaymentRequested {
            get {
                return ResourceManager.GetString("Res_PaymentRequested", resourceCulture);
            }
        }
        
        internal static string Res_PaymentRequestedTooltip {
            get {
                return ResourceManager.GetString("Res_PaymentRequestedTooltip", resourceCulture);
            }
        }
        
        internal static string Res_PleaseTryAgain {
            get {
                return ResourceManager.GetString("Res_PleaseTryAgain", resourceCulture);
            }
        }
        
        internal static string Res_Plus15Min {
            get {
                return ResourceManager.GetString("Res_Plus15Min", resourceCulture);
            }
        }
        
        internal static string Res_PlusDay {
            get {
                return ResourceManager.GetString("Res_PlusDay", resourceCulture);
            }
        }
        
        internal static string Res_PlusPerson {
            get {
                return ResourceManager.GetString("Res_PlusPerson", resourceCulture);
            }
        }
        
        internal static string Res_Read {
            get {
                return ResourceManager.GetString("Res_Read", resourceCulture);
            }
        }
        
        internal static string Res_RemoveAlt {
            get {
                return ResourceManager.GetString("Res_RemoveAlt", resourceCulture);
            }
        }
        
        internal static string Res_RemoveAltMessage {
            get {
                return ResourceManager.GetString("Res_RemoveAltMessage", resourceCulture);
            }
        }
        
        internal static string Res_RemoveAltTitle {
            get {
                return ResourceManager.GetString("Res_RemoveAltTitle", resourceCulture);
            }
        }
        
        internal static string Res_RemoveContact {
            get {
                return ResourceManager.GetString("Res_RemoveContact", resourceCulture);
            }
        }
        
        internal static string Res_RemoveContactMessage {
            get {
                return ResourceManager.GetString("Res_RemoveContactMessage", resourceCulture);
            }
        }
        
        internal static string Res_RemoveContactTitle {
            get {
                return ResourceManager.GetString("Res_RemoveContactTitle", resourceCulture);
            }
        }
        
        internal static string Res_RemovedFromSeries {
            get {
                return ResourceManager.GetString("Res_RemovedFromSeries", resourceCulture);
            }
        }
        
        internal static string Res_RemoveError {
            get {
                return ResourceManager.GetString("Res_RemoveError", resourceCulture);
            }
        }
        
        internal static string Res_RemoveFromSeriesMessage {
            get {
                return ResourceManager.GetString("Res_RemoveFromSeriesMessage", resourceCulture);
            }
        }
        
        internal static string Res_RemoveFromSeriesTitle {
            get {
                return ResourceManager.GetString("Res_RemoveFromSeriesTitle", resourceCulture);
            }
        }
        
        internal static string Res_RequestPayment {
            get {
                return ResourceManager.GetString("Res_RequestPayment", resourceCulture);
            }
        }
        
        internal static string Res_RequestPaymentTooltip {
            get {
                return ResourceManager.GetString("Res_RequestPaymentTooltip", resourceCulture);
            }
        }
        
        internal static string Res_RequestTooltip {
            get {
                return ResourceManager.GetString("Res_RequestTooltip", resourceCulture);
            }
        }
        
        internal static string Res_ReservationCancelled {
            get {
                return ResourceManager.GetString("Res_ReservationCancelled", resourceCulture);
            }
        }
        
        internal static string Res_ReservationId {
            get {
                return ResourceManager.GetString("Res_ReservationId", resourceCulture);
            }
        }
        
        internal static string Res_ReservationSaved {
            get {
                return ResourceManager.GetString("Res_ReservationSaved", resourceCulture);
            }
        }
        
        internal static string Res_ReservationsCreated {
            get {
                return ResourceManager.GetString("Res_ReservationsCreated", resourceCulture);
            }
        }
        
        internal static string Res_ResetFilter {
            get {
                return ResourceManager.GetString("Res_ResetFilter", resourceCulture);
            }
        }
        
        internal static string Res_RoomPreference {
            get {
                return ResourceManager.GetString("Res_RoomPreference", resourceCulture);
            }
        }
        
        internal static string Res_Rooms {
            get {
                return ResourceManager.GetString("Res_Rooms", resourceCulture);
            }
        }
        
        internal static string Res_SaveAndConfirm {
            get {
                return ResourceManager.GetString("Res_SaveAndConfirm", resourceCulture);
            }
        }
        
        internal static string Res_SaveBeforeClose {
            get {
                return ResourceManager.GetString("Res_SaveBeforeClose", resourceCulture);
            }
        }
        
        internal static string Res_SaveError {
            get {
                return ResourceManager.GetString("Res_SaveError", resourceCulture);
            }
        }
        
        internal static string Res_SaveFirst {
            get {
                return ResourceManager.GetString("Res_SaveFirst", resourceCulture);
            }
        }
        
        internal static string Res_SaveSeries {
            get {
                return ResourceManager.GetString("Res_SaveSeries", resourceCulture);
            }
        }
        
        internal static string Res_SearchAll {
            get {
                return ResourceManager.GetString("Res_SearchAll", resourceCulture);
            }
        }
        
        internal static string Res_SearchContact {
            get {
                return ResourceManager.GetString("Res_SearchContact", resourceCulture);
            }
        }
        
        internal static string Res_SearchPast {
            get {
                return ResourceManager.GetString("Res_SearchPast", resourceCulture);
            }
        }
        
        internal static string Res_SelectDate {
            get {
                return ResourceManager.GetString("Res_SelectDate", resourceCulture);
            }
        }
        
        internal static string Res_SelectRooms {
            get {
                return ResourceManager.GetString("Res_SelectRooms", resourceCulture);
            }
        }
        
        internal static string Res_Series {
            get {
                return ResourceManager.GetString("Res_Series", resourceCulture);
            }
        }
        
        internal static string Res_SeriesCancelled {
            get {
                return ResourceManager.GetString("Res_SeriesCancelled", resourceCulture);
            }
        }
        
        internal static string Res_SeriesCreated {
            get {
                return ResourceManager.GetString("Res_SeriesCreated", resourceCulture);
            }
        }
        
        internal static string Res_SeriesCreateError {
            get {
                return ResourceManager.GetString("Res_SeriesCreateError", resourceCulture);
            }
        }
        
        internal static string Res_SeriesLoadError {
            get {
                return ResourceManager.GetString("Res_SeriesLoadError", resourceCulture);
            }
        }
        
        internal static string Res_SeriesReservation {
            get {
                return ResourceManager.GetString("Res_SeriesReservation", resourceCulture);
            }
        }
        
        internal static string Res_SeriesUpdated {
            get {
                return ResourceManager.GetString("Res_SeriesUpdated", resourceCulture);
            }
        }
        
        internal static string Res_SeriesWasCreated {
            get {
                return ResourceManager.GetString("Res_SeriesWasCreated", resourceCulture);
            }
        }
        
        internal static string Res_SeriesWithDates {
            get {
                return ResourceManager.GetString("Res_SeriesWithDates", resourceCulture);
            }
        }
        
        internal static string Res_ShowInPlan {
            get {
                return ResourceManager.GetString("Res_ShowInPlan", resourceCulture);
            }
        }
        
        internal static string Res_SortTime {
            get {
                return ResourceManager.GetString("Res_SortTime", resourceCulture);
            }
        }
        
        internal static string Res_TooManyResults {
            get {
                return ResourceManager.GetString("Res_TooManyResults", resourceCulture);
            }
        }
        
        internal static string Res_TooManyResultsHint {
            get {
                return ResourceManager.GetString("Res_TooManyResultsHint", resourceCulture);
            }
        }
        
        internal static string Res_UnconfirmedCount {
            get {
                return ResourceManager.GetString("Res_UnconfirmedCount", resourceCulture);
            }
        }
        
        internal static string Res_Undo {
            get {
                return ResourceManager.GetString("Res_Undo", resourceCulture);
            }
        }
        
        internal static string Res_UndoCancellation {
            get {
                return ResourceManager.GetString("Res_UndoCancellation", resourceCulture);
            }
        }
        
        internal static string Res_UndoCancellationMessage {
            get {
                return ResourceManager.GetString("Res_UndoCancellationMessage", resourceCulture);
            }
        }
        
        internal static string Res_UndoCancellationTitle {
            get {
                return ResourceManager.GetString("Res_UndoCancellationTitle", resourceCulture);
            }
        }
        
        internal static string Res_UndoCheckIn {
            get {
                return ResourceManager.GetString("Res_UndoCheckIn", resourceCulture);
            }
        }
        
        internal static string Res_UndoCheckInError {
            get {
                return ResourceManager.GetString("Res_UndoCheckInError", resourceCulture);
            }
        }
        
        internal static string Res_UndoCheckOut {
            get {
                return ResourceManager.GetString("Res_UndoCheckOut", resourceCulture);
            }
        }
        
        internal static string Res_UndoCheckOutError {
            get {
                return ResourceManager.GetString("Res_UndoCheckOutError", resourceCulture);
            }
        }
        
        internal static string Res_UnknownError {
            get {
                return ResourceManager.GetString("Res_UnknownError", resourceCulture);
            }
        }
        
        internal static string Res_UnsavedChanges {
            get {
                return ResourceManager.GetString("Res_UnsavedChanges", resourceCulture);
            }
        }
        
        internal static string Res_View {
            get {
                return ResourceManager.GetString("Res_View", resourceCulture);
            }
        }
        
        internal static string Res_ViewCalendar {
            get {
                return ResourceManager.GetString("Res_ViewCalendar", resourceCulture);
            }
        }
        
        internal static string Res_ViewCombined {
            get {
                return ResourceManager.GetString("Res_ViewCombined", resourceCulture);
            }
        }
        
        internal static string Res_ViewList {
            get {
                return ResourceManager.GetString("Res_ViewList", resourceCulture);
            }
        }
        
        internal static string Res_ViewPlan {
            get {
                return ResourceManager.GetString("Res_ViewPlan", resourceCulture);
            }
        }
        
        internal static string Res_WaitingForGuest {
            get {
                return ResourceManager.GetString("Res_WaitingForGuest", resourceCulture);
            }
        }
        
        internal static string Res_WaitingList {
            get {
                return ResourceManager.GetString("Res_WaitingList", resourceCulture);
            }
        }
        
        internal static string Res_WalkinNeedsTables {
            get {
                return ResourceManager.GetString("Res_WalkinNeedsTables", resourceCulture);
            }
        }
        
        internal static string Res_YesRemove {
            get {
                return ResourceManager.GetString("Res_YesRemove", resourceCulture);
            }
        }
        
        internal static string Reservation {
            get {
                return ResourceManager.GetString("Reservation", resourceCulture);
            }
        }
        
        internal static string Reservations {
            get {
                return ResourceManager.GetString("Reservations", resourceCulture);
            }
        }
        
        internal static string Reservations_Tooltip {
            get {
                return ResourceManager.GetString("Reservations_Tooltip", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_Alternatives {
            get {
                return ResourceManager.GetString("ReservationSettings_Alternatives", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_AppProvider {
            get {
                return ResourceManager.GetString("ReservationSettings_AppProvider", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_Assign {
            get {
                return ResourceManager.GetString("ReservationSettings_Assign", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_AutoAssign {
            get {
                return ResourceManager.GetString("ReservationSettings_AutoAssign", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_AutoConfirm {
            get {
                return ResourceManager.GetString("ReservationSettings_AutoConfirm", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_Bar {
            get {
                return ResourceManager.GetString("ReservationSettings_Bar", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_BarHint {
            get {
                return ResourceManager.GetString("ReservationSettings_BarHint", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_Belegungsplan {
            get {
                return ResourceManager.GetString("ReservationSettings_Belegungsplan", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_Birthday {
            get {
                return ResourceManager.GetString("ReservationSettings_Birthday", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_ChildrenChairs {
            get {
                return ResourceManager.GetString("ReservationSettings_ChildrenChairs", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_Company {
            get {
                return ResourceManager.GetString("ReservationSettings_Company", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_Confirm {
            get {
                return ResourceManager.GetString("ReservationSettings_Confirm", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_ConfirmWaitingList {
            get {
                return ResourceManager.GetString("ReservationSettings_ConfirmWaitingList", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_DefaultAreaCode {
            get {
                return ResourceManager.GetString("ReservationSettings_DefaultAreaCode", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_FromPersons {
            get {
                return ResourceManager.GetString("ReservationSettings_FromPersons", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_Function {
            get {
                return ResourceManager.GetString("ReservationSettings_Function", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_Functions {
            get {
                return ResourceManager.GetString("ReservationSettings_Functions", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_FunctionsActive {
            get {
                return ResourceManager.GetString("ReservationSettings_FunctionsActive", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_HotelRooms {
            get {
                return ResourceManager.GetString("ReservationSettings_HotelRooms", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_IgnoreComments {
            get {
                return ResourceManager.GetString("ReservationSettings_IgnoreComments", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_IgnoreCommentsAssign {
            get {
                return ResourceManager.GetString("ReservationSettings_IgnoreCommentsAssign", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_InputArea {
            get {
                return ResourceManager.GetString("ReservationSettings_InputArea", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_InputAreaHint {
            get {
                return ResourceManager.GetString("ReservationSettings_InputAreaHint", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_KeepAlternatives {
            get {
                return ResourceManager.GetString("ReservationSettings_KeepAlternatives", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_Mandatory {
            get {
                return ResourceManager.GetString("ReservationSettings_Mandatory", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_MandatoryEmail {
            get {
                return ResourceManager.GetString("ReservationSettings_MandatoryEmail", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_MandatoryEmailOrMobile {
            get {
                return ResourceManager.GetString("ReservationSettings_MandatoryEmailOrMobile", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_MandatoryFirstname {
            get {
                return ResourceManager.GetString("ReservationSettings_MandatoryFirstname", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_MandatoryHint {
            get {
                return ResourceManager.GetString("ReservationSettings_MandatoryHint", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_MandatoryLoading {
            get {
                return ResourceManager.GetString("ReservationSettings_MandatoryLoading", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_MandatoryMobile {
            get {
                return ResourceManager.GetString("ReservationSettings_MandatoryMobile", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_MandatorySalutation {
            get {
                return ResourceManager.GetString("ReservationSettings_MandatorySalutation", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_ManualReminder {
            get {
                return ResourceManager.GetString("ReservationSettings_ManualReminder", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_MaxGroupSize {
            get {
                return ResourceManager.GetString("ReservationSettings_MaxGroupSize", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_OnlineSymbol {
            get {
                return ResourceManager.GetString("ReservationSettings_OnlineSymbol", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_PaymentStatus {
            get {
                return ResourceManager.GetString("ReservationSettings_PaymentStatus", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_PhoneAreaCode {
            get {
                return ResourceManager.GetString("ReservationSettings_PhoneAreaCode", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_PhoneAreaCodeHint {
            get {
                return ResourceManager.GetString("ReservationSettings_PhoneAreaCodeHint", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_Reconfirm {
            get {
                return ResourceManager.GetString("ReservationSettings_Reconfirm", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_Reminders {
            get {
                return ResourceManager.GetString("ReservationSettings_Reminders", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_RoomNr {
            get {
                return ResourceManager.GetString("ReservationSettings_RoomNr", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_Salutation {
            get {
                return ResourceManager.GetString("ReservationSettings_Salutation", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_SalutationMandatoryMessage {
            get {
                return ResourceManager.GetString("ReservationSettings_SalutationMandatoryMessage", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_SalutationMandatoryTitle {
            get {
                return ResourceManager.GetString("ReservationSettings_SalutationMandatoryTitle", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_ShowTimeInTableCell {
            get {
                return ResourceManager.GetString("ReservationSettings_ShowTimeInTableCell", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_StrictRoom {
            get {
                return ResourceManager.GetString("ReservationSettings_StrictRoom", resourceCulture);
            }
        }
        
        internal static string ReservationSettings_Title {
            get {
                return ResourceManager.GetString("ReservationSettings_Title", resourceCulture);
            }
        }
        
        internal static string ResTable_ConfirmationSent {
            get {
                return ResourceManager.GetString("ResTable_ConfirmationSent", resourceCulture);
            }
        }
        
        internal static string ResTable_Contact {
            get {
                return ResourceManager.GetString("ResTable_Contact", resourceCulture);
            }
        }
        
        internal static string ResTable_FirstOfSeries {
            get {
                return ResourceManager.GetString("ResTable_FirstOfSeries", resourceCulture);
            }
        }
        
        internal static string ResTable_Function {
            get {
                return ResourceManager.GetString("ResTable_Function", resourceCulture);
            }
        }
        
        internal static string ResTable_LastOfSeries {
            get {
                return ResourceManager.GetString("ResTable_LastOfSeries", resourceCulture);
            }
        }
        
        internal static string ResTable_NoReservations {
            get {
                return ResourceManager.GetString("ResTable_NoReservations", resourceCulture);
            }
        }
        
        internal static string ResTable_OnlineReservation {
            get {
                return ResourceManager.GetString("ResTable_OnlineReservation", resourceCulture);
            }
        }
        
        internal static string ResTable_Reconfirmed {
            get {
                return ResourceManager.GetString("ResTable_Reconfirmed", resourceCulture);
            }
        }
        
        internal static string ResTable_Request {
            get {
                return ResourceManager.GetString("ResTable_Request", resourceCulture);
            }
        }
        
        internal static string ResTable_Reservation {
            get {
                return ResourceManager.GetString("ResTable_Reservation", resourceCulture);
            }
        }
        
        internal static string ResTable_SeriesReservation {
            get {
                return ResourceManager.GetString("ResTable_SeriesReservation", resourceCulture);
            }
        }
        
        internal static string ResTable_WaitingForCard {
            get {
                return ResourceManager.GetString("ResTable_WaitingForCard", resourceCulture);
            }
        }
        
        internal static string Restaurant_City {
            get {
                return ResourceManager.GetString("Restaurant_City", resourceCulture);
            }
        }
        
        internal static string Restaurant_Country {
            get {
                return ResourceManager.GetString("Restaurant_Country", resourceCulture);
            }
        }
        
        internal static string Restaurant_Email {
            get {
                return ResourceManager.GetString("Restaurant_Email", resourceCulture);
            }
        }
        
        internal static string Restaurant_Phone {
            get {
                return ResourceManager.GetString("Restaurant_Phone", resourceCulture);
            }
        }
        
        internal static string Restaurant_Saved {
            get {
                return ResourceManager.GetString("Restaurant_Saved", resourceCulture);
            }
        }
        
        internal static string Restaurant_Street {
            get {
                return ResourceManager.GetString("Restaurant_Street", resourceCulture);
            }
        }
        
        internal static string Restaurant_Title {
            get {
                return ResourceManager.GetString("Restaurant_Title", resourceCulture);
            }
        }
        
        internal static string Restaurant_Tooltip {
            get {
                return ResourceManager.GetString("Restaurant_Tooltip", resourceCulture);
            }
        }
        
        internal static string Restaurant_Website {
            get {
                return ResourceManager.GetString("Restaurant_Website", resourceCulture);
            }
        }
        
        internal static string Restaurant_Zip {
            get {
                return ResourceManager.GetString("Restaurant_Zip", resourceCulture);
            }
        }
        
        internal static string Restaurants_Add {
            get {
                return ResourceManager.GetString("Restaurants_Add", resourceCulture);
            }
        }
        
        internal static string Restaurants_Added {
            get {
                return ResourceManager.GetString("Restaurants_Added", resourceCulture);
            }
        }
        
        internal static string Restaurants_InvalidConnectionData {
            get {
                return ResourceManager.GetString("Restaurants_InvalidConnectionData", resourceCulture);
            }
        }
        
        internal static string Restaurants_NoConnectionData {
            get {
                return ResourceManager.GetString("Restaurants_NoConnectionData", resourceCulture);
            }
        }
        
        internal static string Restaurants_ScannerError {
            get {
                return ResourceManager.GetString("Restaurants_ScannerError", resourceCulture);
            }
        }
        
        internal static string RestDay {
            get {
                return ResourceManager.GetString("RestDay", resourceCulture);
            }
        }
        
        internal static string Right {
            get {
                return ResourceManager.GetString("Right", resourceCulture);
            }
        }
        
        internal static string Room {
            get {
                return ResourceManager.GetString("Room", resourceCulture);
            }
        }
        
        internal static string Rooms {
            get {
                return ResourceManager.GetString("Rooms", resourceCulture);
            }
        }
        
        internal static string Rooms_DeleteConfirm {
            get {
                return ResourceManager.GetString("Rooms_DeleteConfirm", resourceCulture);
            }
        }
        
        internal static string Rooms_DeleteRoom {
            get {
                return ResourceManager.GetString("Rooms_DeleteRoom", resourceCulture);
            }
        }
        
        internal static string Rooms_EditRoom {
            get {
                return ResourceManager.GetString("Rooms_EditRoom", resourceCulture);
            }
        }
        
        internal static string Rooms_NewRoom {
            get {
                return ResourceManager.GetString("Rooms_NewRoom", resourceCulture);
            }
        }
        
        internal static string Rooms_OnlineAvailable {
            get {
                return ResourceManager.GetString("Rooms_OnlineAvailable", resourceCulture);
            }
        }
        
        internal static string Rooms_ShortName {
            get {
                return ResourceManager.GetString("Rooms_ShortName", resourceCulture);
            }
        }
        
        internal static string RoomsAndTables_AddCombination {
            get {
                return ResourceManager.GetString("RoomsAndTables_AddCombination", resourceCulture);
            }
        }
        
        internal static string RoomsAndTables_AddRoom {
            get {
                return ResourceManager.GetString("RoomsAndTables_AddRoom", resourceCulture);
            }
        }
        
        internal static string RoomsAndTables_AddTable {
            get {
                return ResourceManager.GetString("RoomsAndTables_AddTable", resourceCulture);
            }
        }
        
        internal static string RoomsAndTables_Combination {
            get {
                return ResourceManager.GetString("RoomsAndTables_Combination", resourceCulture);
            }
        }
        
        internal static string RoomsAndTables_Combinations {
            get {
                return ResourceManager.GetString("RoomsAndTables_Combinations", resourceCulture);
            }
        }
        
        internal static string RoomsAndTables_Empty {
            get {
                return ResourceManager.GetString("RoomsAndTables_Empty", resourceCulture);
            }
        }
        
        internal static string RoomsAndTables_MoveNotAllowed {
            get {
                return ResourceManager.GetString("RoomsAndTables_MoveNotAllowed", resourceCulture);
            }
        }
        
        internal static string RoomsAndTables_MoveNotAllowed_Msg {
            get {
                return ResourceManager.GetString("RoomsAndTables_MoveNotAllowed_Msg", resourceCulture);
            }
        }
        
        internal static string RoomsAndTables_NoTables {
            get {
                return ResourceManager.GetString("RoomsAndTables_NoTables", resourceCulture);
            }
        }
        
        internal static string RoomsAndTables_Outside {
            get {
                return ResourceManager.GetString("RoomsAndTables_Outside", resourceCulture);
            }
        }
        
        internal static string RoomsAndTables_Priority {
            get {
                return ResourceManager.GetString("RoomsAndTables_Priority", resourceCulture);
            }
        }
        
        internal static string RoomsAndTables_SearchTable {
            get {
                return ResourceManager.GetString("RoomsAndTables_SearchTable", resourceCulture);
            }
        }
        
        internal static string RoomsAndTables_SortRooms {
            get {
                return ResourceManager.GetString("RoomsAndTables_SortRooms", resourceCulture);
            }
        }
        
        internal static string RoomsAndTables_Title {
            get {
                return ResourceManager.GetString("RoomsAndTables_Title", resourceCulture);
            }
        }
    }
}
