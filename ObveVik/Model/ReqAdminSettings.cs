using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace ObveVik.Model
{
    /// <summary>
    /// ReqAdminSettings
    /// </summary>
    [DataContract]
        public class ReqAdminSettings : IEquatable<ReqAdminSettings>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqAdminSettings" /> class.
        /// </summary>
        /// <param name="showCompanyInReservationBar">show the company in reservation bar.</param>
        /// <param name="showHotelRoomNrInReservationBar">show the room nr in reservation bar.</param>
        /// <param name="showAppProviderInReservationBar">show the app provider in reservation bar.</param>
        /// <param name="showPaymentInReservationBar">show the payment in reservation bar.</param>
        /// <param name="showBirthdayInInputArea">show the birthday in input area.</param>
        /// <param name="showSalutationInInputArea">show the salutation in input area.</param>
        /// <param name="showHotelRoomsInInputArea">show the room in input area.</param>
        /// <param name="showChildrenChairsInInputArea">show the children chairs in input area.</param>
        /// <param name="enableManualReminder">enable the manual reminder.</param>
        /// <param name="showFunctionInReservationBar">show the function in reservation bar.</param>
        /// <param name="enableSmsNotifications">enable sms notification.</param>
        /// <param name="showReconfirmInReservationBar">show reconfirm in reservation bar.</param>
        /// <param name="showCompanyInInputArea">show company in input area.</param>
        /// <param name="enableIdOnReservationListPrint">enable id on list of reservation print.</param>
        /// <param name="showCreatedDateOnList">show the created date on reservation list.</param>
        /// <param name="interfaceToCashRegisterSystem">interface to cash register system.</param>
        /// <param name="notCancelAlternativeOnCheckin">not cancel alternative on checkin.</param>
        /// <param name="paymentFunctionActive">activate payment function.</param>
        /// <param name="enableDragDropAutoAssign">enable drag n drop auto assignment.</param>
        /// <param name="autoReloadRoomsEveryMinute">auto check for new rooms every minute.</param>
        /// <param name="printFreeTablesOnListPrint">print free tables in the table overview.</param>
        /// <param name="paymentMode">chosen payment mode.</param>
        /// <param name="paymentDepositPossibleUntil">number of days to be paid in advance.</param>
        /// <param name="paymentRemindDays">number of days to remind.</param>
        /// <param name="paymentAmount">paying amount..</param>
        /// <param name="paymentCurrency">currency for payments.</param>
        /// <param name="defaultDuration">default duration.</param>
        /// <param name="functionFunctionActive">function active.</param>
        /// <param name="showTimeInTableCell">show time in table cell.</param>
        /// <param name="showOnlineSymbolInReservationBar">show symbol if reservations are made online.</param>
        /// <param name="enableReminder">enable reminder.</param>
        /// <param name="reminderIntervallConfirmation">intervall of confirmation reminder.</param>
        /// <param name="reminderIntervallReservationDate">intervall of reservation dates.</param>
        /// <param name="appendIcsFileOnConfirmation">append ics file on confirmation.</param>
        /// <param name="enableFeedback">enable feedback.</param>
        /// <param name="feedbackOnlyViaEmail">feedback only via mail.</param>
        /// <param name="feedbackOnlyToCheckedinRes">feedback only on checked in reservations.</param>
        /// <param name="feedbackTimeGap">gap for feedback.</param>
        /// <param name="confirmResInWaitingList">confirm reservations in waiting list.</param>
        /// <param name="onlineGastroId">online gastro guid.</param>
        /// <param name="onlineServerName">online gastro server name.</param>
        /// <param name="timeZone">time zone.</param>
        /// <param name="sendAdditionalNotificationToGoogle">send additional notification to google.</param>
        /// <param name="sendCancellationByDefault">send cancellation by default.</param>
        /// <param name="automaticOnlineLockFromTime">automatic online lock from time (minutes before reservation.</param>
        /// <param name="autoAssignReservations">auto assign reservations.</param>
        /// <param name="autoAssignStrictRoomRequest">auto assign strict room request.</param>
        /// <param name="ignoreCommentsOnAutoAssign">ignore comments on auto assign.</param>
        /// <param name="autoConfirmReservations">auto confirm reservations.</param>
        /// <param name="ignoreCommentsOnAutoConfirm">ignore comments on auto confirm.</param>
        /// <param name="autoConfirmGroupSize">max group size to automatically confirm.</param>
        /// <param name="confirmationOfReceiptOnlyMail">confirmation of reciept only mail.</param>
        /// <param name="enableConfirmationOfReceipt">enable confirmation of receipt.</param>
        /// <param name="showHotelRoomSettings">show hotel room settings in admin view.</param>
        public ReqAdminSettings(bool? showCompanyInReservationBar = default, bool? showHotelRoomNrInReservationBar = default, bool? showAppProviderInReservationBar = default, bool? showPaymentInReservationBar = default, bool? showBirthdayInInputArea = default, bool? showSalutationInInputArea = default, bool? showHotelRoomsInInputArea = default, bool? showChildrenChairsInInputArea = default, bool? enableManualReminder = default, bool? showFunctionInReservationBar = default, bool? enableSmsNotifications = default, bool? showReconfirmInReservationBar = default, bool? showCompanyInInputArea = default, bool? enableIdOnReservationListPrint = default, bool? showCreatedDateOnList = default, bool? interfaceToCashRegisterSystem = default, bool? notCancelAlternativeOnCheckin = default, bool? paymentFunctionActive = default, bool? enableDragDropAutoAssign = default, bool? autoReloadRoomsEveryMinute = default, bool? printFreeTablesOnListPrint = default, int? paymentMode = default, int? paymentDepositPossibleUntil = default, int? paymentRemindDays = default, int? paymentAmount = default, string paymentCurrency = default, int? defaultDuration = default, bool? functionFunctionActive = default, bool? showTimeInTableCell = default, bool? showOnlineSymbolInReservationBar = default, bool? enableReminder = default, int? reminderIntervallConfirmation = default, int? reminderIntervallReservationDate = default, bool? appendIcsFileOnConfirmation = default, bool? enableFeedback = default, bool? feedbackOnlyViaEmail = default, bool? feedbackOnlyToCheckedinRes = default, int? feedbackTimeGap = default, bool? confirmResInWaitingList = default, string onlineGastroId = default, string onlineServerName = default, string timeZone = default, bool? sendAdditionalNotificationToGoogle = default, bool? sendCancellationByDefault = default, int? automaticOnlineLockFromTime = default, bool? autoAssignReservations = default, bool? autoAssignStrictRoomRequest = default, bool? ignoreCommentsOnAutoAssign = default, bool? autoConfirmReservations = default, bool? ignoreCommentsOnAutoConfirm = default, int? autoConfirmGroupSize = default, bool? confirmationOfReceiptOnlyMail = default, bool? enableConfirmationOfReceipt = default, bool? showHotelRoomSettings = default)
        {
            // Every parameter is optional and defaults to null, so new ReqAdminSettings() has
            // every property null and serializes to {}. The arguments are stored as given, with no
            // trimming or range checks. Callers may pass arguments by position, so a new parameter
            // belongs at the end of the list; one inserted earlier would shift every later
            // positional argument onto the wrong setting.
            ShowCompanyInReservationBar = showCompanyInReservationBar;
            ShowHotelRoomNrInReservationBar = showHotelRoomNrInReservationBar;
            ShowAppProviderInReservationBar = showAppProviderInReservationBar;
            ShowPaymentInReservationBar = showPaymentInReservationBar;
            ShowBirthdayInInputArea = showBirthdayInInputArea;
            ShowSalutationInInputArea = showSalutationInInputArea;
            ShowHotelRoomsInInputArea = showHotelRoomsInInputArea;
            ShowChildrenChairsInInputArea = showChildrenChairsInInputArea;
            EnableManualReminder = enableManualReminder;
            ShowFunctionInReservationBar = showFunctionInReservationBar;
            EnableSmsNotifications = enableSmsNotifications;
            ShowReconfirmInReservationBar = showReconfirmInReservationBar;
            ShowCompanyInInputArea = showCompanyInInputArea;
            EnableIdOnReservationListPrint = enableIdOnReservationListPrint;
            ShowCreatedDateOnList = showCreatedDateOnList;
            InterfaceToCashRegisterSystem = interfaceToCashRegisterSystem;
            NotCancelAlternativeOnCheckin = notCancelAlternativeOnCheckin;
            PaymentFunctionActive = paymentFunctionActive;
            EnableDragDropAutoAssign = enableDragDropAutoAssign;
            AutoReloadRoomsEveryMinute = autoReloadRoomsEveryMinute;
            PrintFreeTablesOnListPrint = printFreeTablesOnListPrint;
            PaymentMode = paymentMode;
            PaymentDepositPossibleUntil = paymentDepositPossibleUntil;
            PaymentRemindDays = paymentRemindDays;
            PaymentAmount = paymentAmount;
            // The currency string is kept exactly as passed. Case and whitespace matter later,
            // because Equals compares it ordinally.
            PaymentCurrency = paymentCurrency;
            DefaultDuration = defaultDuration;
            FunctionFunctionActive = functionFunctionActive;
            ShowTimeInTableCell = showTimeInTableCell;
            ShowOnlineSymbolInReservationBar = showOnlineSymbolInReservationBar;
            EnableReminder = enableReminder;
            ReminderIntervallConfirmation = reminderIntervallConfirmation;
            ReminderIntervallReservationDate = reminderIntervallReservationDate;
            AppendIcsFileOnConfirmation = appendIcsFileOnConfirmation;
            EnableFeedback = enableFeedback;
            FeedbackOnlyViaEmail = feedbackOnlyViaEmail;
            FeedbackOnlyToCheckedinRes = feedbackOnlyToCheckedinRes;
            FeedbackTimeGap = feedbackTimeGap;
            ConfirmResInWaitingList = confirmResInWaitingList;
            OnlineGastroId = onlineGastroId;
            OnlineServerName = onlineServerName;
            // The time zone is only stored as text here and is never resolved against the system's
            // time zones. An unknown name is kept as it stands.
            TimeZone = timeZone;
            SendAdditionalNotificationToGoogle = sendAdditionalNotificationToGoogle;
            SendCancellationByDefault = sendCancellationByDefault;
            AutomaticOnlineLockFromTime = automaticOnlineLockFromTime;
            AutoAssignReservations = autoAssignReservations;
            AutoAssignStrictRoomRequest = autoAssignStrictRoomRequest;
            IgnoreCommentsOnAutoAssign = ignoreCommentsOnAutoAssign;
            AutoConfirmReservations = autoConfirmReservations;
            IgnoreCommentsOnAutoConfirm = ignoreCommentsOnAutoConfirm;
            AutoConfirmGroupSize = autoConfirmGroupSize;
            ConfirmationOfReceiptOnlyMail = confirmationOfReceiptOnlyMail;
            EnableConfirmationOfReceipt = enableConfirmationOfReceipt;
            ShowHotelRoomSettings = showHotelRoomSettings;
        }

        /// <summary>
        /// show the company in reservation bar
        /// </summary>
        /// <value>show the company in reservation bar</value>
        [DataMember(Name="show_company_in_reservation_bar", EmitDefaultValue=false)]
        public bool? ShowCompanyInReservationBar { get; set; }

        /// <summary>
        /// show the room nr in reservation bar
        /// </summary>
        /// <value>show the room nr in reservation bar</value>
        [DataMember(Name="show_hotel_room_nr_in_reservation_bar", EmitDefaultValue=false)]
        public bool? ShowHotelRoomNrInReservationBar { get; set; }

        /// <summary>
        /// show the app provider in reservation bar
        /// </summary>
        /// <value>show the app provider in reservation bar</value>
        [DataMember(Name="show_app_provider_in_reservation_bar", EmitDefaultValue=false)]
        public bool? ShowAppProviderInReservationBar { get; set; }

        /// <summary>
        /// show the payment in reservation bar
        /// </summary>
        /// <value>show the payment in reservation bar</value>
        [DataMember(Name="show_payment_in_reservation_bar", EmitDefaultValue=false)]
        public bool? ShowPaymentInReservationBar { get; set; }

        /// <summary>
        /// show the birthday in input area
        /// </summary>
        /// <value>show the birthday in input area</value>
        [DataMember(Name="show_birthday_in_input_area", EmitDefaultValue=false)]
        public bool? ShowBirthdayInInputArea { get; set; }

        /// <summary>
        /// show the salutation in input area
        /// </summary>
        /// <value>show the salutation in input area</value>
        [DataMember(Name="show_salutation_in_input_area", EmitDefaultValue=false)]
        public bool? ShowSalutationInInputArea { get; set; }

        /// <summary>
        /// show the room in input area
        /// </summary>
        /// <value>show the room in input area</value>
        [DataMember(Name="show_hotel_rooms_in_input_area", EmitDefaultValue=false)]
        public bool? ShowHotelRoomsInInputArea { get; set; }

        /// <summary>
        /// show the children chairs in input area
        /// </summary>
        /// <value>show the children chairs in input area</value>
        [DataMember(Name="show_children_chairs_in_input_area", EmitDefaultValue=false)]
        public bool? ShowChildrenChairsInInputArea { get; set; }

        /// <summary>
        /// enable the manual reminder
        /// </summary>
        /// <value>enable the manual reminder</value>
        [DataMember(Name="enable_manual_reminder", EmitDefaultValue=false)]
        public bool? EnableManualReminder { get; set; }

        /// <summary>
        /// show the function in reservation bar
        /// </summary>
        /// <value>show the function in reservation bar</value>
        [DataMember(Name="show_function_in_reservation_bar", EmitDefaultValue=false)]
        public bool? ShowFunctionInReservationBar { get; set; }

        /// <summary>
        /// enable sms notification
        /// </summary>
        /// <value>enable sms notification</value>
        [DataMember(Name="enable_sms_notifications", EmitDefaultValue=false)]
        public bool? EnableSmsNotifications { get; set; }

        /// <summary>
        /// show reconfirm in reservation bar
        /// </summary>
        /// <value>show reconfirm in reservation bar</value>
        [DataMember(Name="show_reconfirm_in_reservation_bar", EmitDefaultValue=false)]
        public bool? ShowReconfirmInReservationBar { get; set; }

        /// <summary>
        /// show company in input area
        /// </summary>
        /// <value>show company in input area</value>
        [DataMember(Name="show_company_in_input_area", EmitDefaultValue=false)]
        public bool? ShowCompanyInInputArea { get; set; }

        /// <summary>
        /// enable id on list of reservation print
        /// </summary>
        /// <value>enable id on list of reservation print</value>
        [DataMember(Name="enable_id_on_reservation_list_print", EmitDefaultValue=false)]
        public bool? EnableIdOnReservationListPrint { get; set; }

        /// <summary>
        /// show the created date on reservation list
        /// </summary>
        /// <value>show the created date on reservation list</value>
        [DataMember(Name="show_created_date_on_list", EmitDefaultValue=false)]
        public bool? ShowCreatedDateOnList { get; set; }

        /// <summary>
        /// interface to cash register system
        /// </summary>
        /// <value>interface to cash register system</value>
        [DataMember(Name="interface_to_cash_register_system", EmitDefaultValue=false)]
        public bool? InterfaceToCashRegisterSystem { get; set; }

        /// <summary>
        /// not cancel alternative on checkin
        /// </summary>
        /// <value>not cancel alternative on checkin</value>
        [DataMember(Name="not_cancel_alternative_on_checkin", EmitDefaultValue=false)]
        public bool? NotCancelAlternativeOnCheckin { get; set; }

        /// <summary>
        /// activate payment function
        /// </summary>
        /// <value>activate payment function</value>
        [DataMember(Name="payment_function_active", EmitDefaultValue=false)]
        public bool? PaymentFunctionActive { get; set; }

        /// <summary>
        /// enable drag n drop auto assignment
        /// </summary>
        /// <value>enable drag n drop auto assignment</value>
        [DataMember(Name="enable_drag_drop_auto_assign", EmitDefaultValue=false)]
        public bool? EnableDragDropAutoAssign { get; set; }

        /// <summary>
        /// auto check for new rooms every minute
        /// </summary>
        /// <value>auto check for new rooms every minute</value>
        [DataMember(Name="auto_reload_rooms_every_minute", EmitDefaultValue=false)]
        public bool? AutoReloadRoomsEveryMinute { get; set; }

        /// <summary>
        /// print free tables in the table overview
        /// </summary>
        /// <value>print free tables in the table overview</value>
        [DataMember(Name="print_free_tables_on_list_print", EmitDefaultValue=false)]
        public bool? PrintFreeTablesOnListPrint { get; set; }

        /// <summary>
        /// chosen payment mode
        /// </summary>
        /// <value>chosen payment mode</value>
        [DataMember(Name="payment_mode", EmitDefaultValue=false)]
        public int? PaymentMode { get; set; }

        /// <summary>
        /// number of days to be paid in advance
        /// </summary>
        /// <value>number of days to be paid in advance</value>
        [DataMember(Name="payment_deposit_possible_until", EmitDefaultValue=false)]
        public int? PaymentDepositPossibleUntil { get; set; }

        /// <summary>
        /// number of days to remind
        /// </summary>
        /// <value>number of days to remind</value>
        [DataMember(Name="payment_remind_days", EmitDefaultValue=false)]
        public int? PaymentRemindDays { get; set; }

        /// <summary>
        /// paying amount.
        /// </summary>
        /// <value>paying amount.</value>
        [DataMember(Name="payment_amount", EmitDefaultValue=false)]
        public int? PaymentAmount { get; set; }

        /// <summary>
        /// currency for payments
        /// </summary>
        /// <value>currency for payments</value>
        [DataMember(Name="payment_currency", EmitDefaultValue=false)]
        public string PaymentCurrency { get; set; }

        /// <summary>
        /// default duration
        /// </summary>
        /// <value>default duration</value>
        [DataMember(Name="default_duration", EmitDefaultValue=false)]
        public int? DefaultDuration { get; set; }

        /// <summary>
        /// function active
        /// </summary>
        /// <value>function active</value>
        [DataMember(Name="function_function_active", EmitDefaultValue=false)]
        public bool? FunctionFunctionActive { get; set; }

        /// <summary>
        /// show time in table cell
        /// </summary>
        /// <value>show time in table cell</value>
        [DataMember(Name="show_time_in_table_cell", EmitDefaultValue=false)]
        public bool? ShowTimeInTableCell { get; set; }

        /// <summary>
        /// show symbol if reservations are made online
        /// </summary>
        /// <value>show symbol if reservations are made online</value>
        [DataMember(Name="show_online_symbol_in_reservation_bar", EmitDefaultValue=false)]
        public bool? ShowOnlineSymbolInReservationBar { get; set; }

        /// <summary>
        /// enable reminder
        /// </summary>
        /// <value>enable reminder</value>
        [DataMember(Name="enable_reminder", EmitDefaultValue=false)]
        public bool? EnableReminder { get; set; }

        /// <summary>
        /// intervall of confirmation reminder
        /// </summary>
        /// <value>intervall of confirmation reminder</value>
        [DataMember(Name="reminder_intervall_confirmation", EmitDefaultValue=false)]
        public int? ReminderIntervallConfirmation { get; set; }

        /// <summary>
        /// intervall of reservation dates
        /// </summary>
        /// <value>intervall of reservation dates</value>
        [DataMember(Name="reminder_intervall_reservation_date", EmitDefaultValue=false)]
        public int? ReminderIntervallReservationDate { get; set; }

        /// <summary>
        /// append ics file on confirmation
        /// </summary>
        /// <value>append ics file on confirmation</value>
        [DataMember(Name="append_ics_file_on_confirmation", EmitDefaultValue=false)]
        public bool? AppendIcsFileOnConfirmation { get; set; }

        /// <summary>
        /// enable feedback
        /// </summary>
        /// <value>enable feedback</value>
        [DataMember(Name="enable_feedback", EmitDefaultValue=false)]
        public bool? EnableFeedback { get; set; }

        /// <summary>
        /// feedback only via mail
        /// </summary>
        /// <value>feedback only via mail</value>
        [DataMember(Name="feedback_only_via_email", EmitDefaultValue=false)]
        public bool? FeedbackOnlyViaEmail { get; set; }

        /// <summary>
        /// feedback only on checked in reservations
        /// </summary>
        /// <value>feedback only on checked in reservations</value>
        [DataMember(Name="feedback_only_to_checkedin_res", EmitDefaultValue=false)]
        public bool? FeedbackOnlyToCheckedinRes { get; set; }

        /// <summary>
        /// gap for feedback
        /// </summary>
        /// <value>gap for feedback</value>
        [DataMember(Name="feedback_time_gap", EmitDefaultValue=false)]
        public int? FeedbackTimeGap { get; set; }

        /// <summary>
        /// confirm reservations in waiting list
        /// </summary>
        /// <value>confirm reservations in waiting list</value>
        [DataMember(Name="confirm_res_in_waiting_list", EmitDefaultValue=false)]
        public bool? ConfirmResInWaitingList { get; set; }

        /// <summary>
        /// online gastro guid
        /// </summary>
        /// <value>online gastro guid</value>
        [DataMember(Name="online_gastro_id", EmitDefaultValue=false)]
        public string OnlineGastroId { get; set; }

        /// <summary>
        /// online gastro server name
        /// </summary>
        /// <value>online gastro server name</value>
        [DataMember(Name="online_server_name", EmitDefaultValue=false)]
        public string OnlineServerName { get; set; }

        /// <summary>
        /// time zone
        /// </summary>
        /// <value>time zone</value>
        [DataMember(Name="time_zone", EmitDefaultValue=false)]
        public string TimeZone { get; set; }

        /// <summary>
        /// send additional notification to google
        /// </summary>
        /// <value>send additional notification to google</value>
        [DataMember(Name="send_additional_notification_to_google", EmitDefaultValue=false)]
        public bool? SendAdditionalNotificationToGoogle { get; set; }

        /// <summary>
        /// send cancellation by default
        /// </summary>
        /// <value>send cancellation by default</value>
        [DataMember(Name="send_cancellation_by_default", EmitDefaultValue=false)]
        public bool? SendCancellationByDefault { get; set; }

        /// <summary>
        /// automatic online lock from time (minutes before reservation
        /// </summary>
        /// <value>automatic online lock from time (minutes before reservation</value>
        [DataMember(Name="automatic_online_lock_from_time", EmitDefaultValue=false)]
        public int? AutomaticOnlineLockFromTime { get; set; }

        /// <summary>
        /// auto assign reservations
        /// </summary>
        /// <value>auto assign reservations</value>
        [DataMember(Name="auto_assign_reservations", EmitDefaultValue=false)]
        public bool? AutoAssignReservations { get; set; }

        /// <summary>
        /// auto assign strict room request
        /// </summary>
        /// <value>auto assign strict room request</value>
        [DataMember(Name="auto_assign_strict_room_request", EmitDefaultValue=false)]
        public bool? AutoAssignStrictRoomRequest { get; set; }

        /// <summary>
        /// ignore comments on auto assign
        /// </summary>
        /// <value>ignore comments on auto assign</value>
        [DataMember(Name="ignore_comments_on_auto_assign", EmitDefaultValue=false)]
        public bool? IgnoreCommentsOnAutoAssign { get; set; }

        /// <summary>
        /// auto confirm reservations
        /// </summary>
        /// <value>auto confirm reservations</value>
        [DataMember(Name="auto_confirm_reservations", EmitDefaultValue=false)]
        public bool? AutoConfirmReservations { get; set; }

        /// <summary>
        /// ignore comments on auto confirm
        /// </summary>
        /// <value>ignore comments on auto confirm</value>
        [DataMember(Name="ignore_comments_on_auto_confirm", EmitDefaultValue=false)]
        public bool? IgnoreCommentsOnAutoConfirm { get; set; }

        /// <summary>
        /// max group size to automatically confirm
        /// </summary>
        /// <value>max group size to automatically confirm</value>
        [DataMember(Name="auto_confirm_group_size", EmitDefaultValue=false)]
        public int? AutoConfirmGroupSize { get; set; }

        /// <summary>
        /// confirmation of reciept only mail
        /// </summary>
        /// <value>confirmation of reciept only mail</value>
        [DataMember(Name="confirmation_of_receipt_only_mail", EmitDefaultValue=false)]
        public bool? ConfirmationOfReceiptOnlyMail { get; set; }

        /// <summary>
        /// enable confirmation of receipt
        /// </summary>
        /// <value>enable confirmation of receipt</value>
        [DataMember(Name="enable_confirmation_of_receipt", EmitDefaultValue=false)]
        public bool? EnableConfirmationOfReceipt { get; set; }

        /// <summary>
        /// show hotel room settings in admin view
        /// </summary>
        /// <value>show hotel room settings in admin view</value>
        [DataMember(Name="show_hotel_room_settings", EmitDefaultValue=false)]
        public bool? ShowHotelRoomSettings { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // The labels are the C# property names, not the JSON names, so this text cannot be fed
            // back as JSON. Lines always end in "\n" whatever the platform.
            var sb = new StringBuilder();
            sb.Append("class ReqAdminSettings {\n");
            // A null value appends nothing, so an unset property prints as "
            // ShowCompanyInReservationBar: " with an empty value. True and false print as "True"
            // and "False", which tells a null apart from false in the output.
            sb.Append("  ShowCompanyInReservationBar: ").Append(ShowCompanyInReservationBar).Append("\n");
            sb.Append("  ShowHotelRoomNrInReservationBar: ").Append(ShowHotelRoomNrInReservationBar).Append("\n");
            sb.Append("  ShowAppProviderInReservationBar: ").Append(ShowAppProviderInReservationBar).Append("\n");
            sb.Append("  ShowPaymentInReservationBar: ").Append(ShowPaymentInReservationBar).Append("\n");
            sb.Append("  ShowBirthdayInInputArea: ").Append(ShowBirthdayInInputArea).Append("\n");
            sb.Append("  ShowSalutationInInputArea: ").Append(ShowSalutationInInputArea).Append("\n");
            sb.Append("  ShowHotelRoomsInInputArea: ").Append(ShowHotelRoomsInInputArea).Append("\n");
            sb.Append("  ShowChildrenChairsInInputArea: ").Append(ShowChildrenChairsInInputArea).Append("\n");
            sb.Append("  EnableManualReminder: ").Append(EnableManualReminder).Append("\n");
            sb.Append("  ShowFunctionInReservationBar: ").Append(ShowFunctionInReservationBar).Append("\n");
            sb.Append("  EnableSmsNotifications: ").Append(EnableSmsNotifications).Append("\n");
            sb.Append("  ShowReconfirmInReservationBar: ").Append(ShowReconfirmInReservationBar).Append("\n");
            sb.Append("  ShowCompanyInInputArea: ").Append(ShowCompanyInInputArea).Append("\n");
            sb.Append("  EnableIdOnReservationListPrint: ").Append(EnableIdOnReservationListPrint).Append("\n");
            sb.Append("  ShowCreatedDateOnList: ").Append(ShowCreatedDateOnList).Append("\n");
            sb.Append("  InterfaceToCashRegisterSystem: ").Append(InterfaceToCashRegisterSystem).Append("\n");
            sb.Append("  NotCancelAlternativeOnCheckin: ").Append(NotCancelAlternativeOnCheckin).Append("\n");
            sb.Append("  PaymentFunctionActive: ").Append(PaymentFunctionActive).Append("\n");
            sb.Append("  EnableDragDropAutoAssign: ").Append(EnableDragDropAutoAssign).Append("\n");
            sb.Append("  AutoReloadRoomsEveryMinute: ").Append(AutoReloadRoomsEveryMinute).Append("\n");
            sb.Append("  PrintFreeTablesOnListPrint: ").Append(PrintFreeTablesOnListPrint).Append("\n");
            // Integers are appended through their own ToString. A null PaymentMode leaves the
            // value blank, while 0 prints as "0".
            sb.Append("  PaymentMode: ").Append(PaymentMode).Append("\n");
            sb.Append("  PaymentDepositPossibleUntil: ").Append(PaymentDepositPossibleUntil).Append("\n");
            sb.Append("  PaymentRemindDays: ").Append(PaymentRemindDays).Append("\n");
            sb.Append("  PaymentAmount: ").Append(PaymentAmount).Append("\n");
            sb.Append("  PaymentCurrency: ").Append(PaymentCurrency).Append("\n");
            sb.Append("  DefaultDuration: ").Append(DefaultDuration).Append("\n");
            sb.Append("  FunctionFunctionActive: ").Append(FunctionFunctionActive).Append("\n");
            sb.Append("  ShowTimeInTableCell: ").Append(ShowTimeInTableCell).Append("\n");
            sb.Append("  ShowOnlineSymbolInReservationBar: ").Append(ShowOnlineSymbolInReservationBar).Append("\n");
            sb.Append("  EnableReminder: ").Append(EnableReminder).Append("\n");
            sb.Append("  ReminderIntervallConfirmation: ").Append(ReminderIntervallConfirmation).Append("\n");
            sb.Append("  ReminderIntervallReservationDate: ").Append(ReminderIntervallReservationDate).Append("\n");
            sb.Append("  AppendIcsFileOnConfirmation: ").Append(AppendIcsFileOnConfirmation).Append("\n");
            sb.Append("  EnableFeedback: ").Append(EnableFeedback).Append("\n");
            sb.Append("  FeedbackOnlyViaEmail: ").Append(FeedbackOnlyViaEmail).Append("\n");
            sb.Append("  FeedbackOnlyToCheckedinRes: ").Append(FeedbackOnlyToCheckedinRes).Append("\n");
            sb.Append("  FeedbackTimeGap: ").Append(FeedbackTimeGap).Append("\n");
            sb.Append("  ConfirmResInWaitingList: ").Append(ConfirmResInWaitingList).Append("\n");
            // The OnlineGastroId and OnlineServerName values are printed in full, so the output
            // carries every identifier set on the object.
            sb.Append("  OnlineGastroId: ").Append(OnlineGastroId).Append("\n");
            sb.Append("  OnlineServerName: ").Append(OnlineServerName).Append("\n");
            sb.Append("  TimeZone: ").Append(TimeZone).Append("\n");
            sb.Append("  SendAdditionalNotificationToGoogle: ").Append(SendAdditionalNotificationToGoogle).Append("\n");
            sb.Append("  SendCancellationByDefault: ").Append(SendCancellationByDefault).Append("\n");
            sb.Append("  AutomaticOnlineLockFromTime: ").Append(AutomaticOnlineLockFromTime).Append("\n");
            sb.Append("  AutoAssignReservations: ").Append(AutoAssignReservations).Append("\n");
            sb.Append("  AutoAssignStrictRoomRequest: ").Append(AutoAssignStrictRoomRequest).Append("\n");
            sb.Append("  IgnoreCommentsOnAutoAssign: ").Append(IgnoreCommentsOnAutoAssign).Append("\n");
            sb.Append("  AutoConfirmReservations: ").Append(AutoConfirmReservations).Append("\n");
            sb.Append("  IgnoreCommentsOnAutoConfirm: ").Append(IgnoreCommentsOnAutoConfirm).Append("\n");
            sb.Append("  AutoConfirmGroupSize: ").Append(AutoConfirmGroupSize).Append("\n");
            sb.Append("  ConfirmationOfReceiptOnlyMail: ").Append(ConfirmationOfReceiptOnlyMail).Append("\n");
            sb.Append("  EnableConfirmationOfReceipt: ").Append(EnableConfirmationOfReceipt).Append("\n");
            sb.Append("  ShowHotelRoomSettings: ").Append(ShowHotelRoomSettings).Append("\n");
            // The closing brace is followed by a newline, so several objects printed one after
            // another each start on a new line.
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft.Json honours the [DataContract]/[DataMember] attributes here. Only the
            // marked properties are written, and they use the snake_case names rather than the C#
            // names. EmitDefaultValue=false drops a property only when it is null, since null is
            // the default of bool?, int? and string; false and 0 are still written. For example, a
            // settings object with only PaymentAmount = 0 becomes {"payment_amount": 0}, and one
            // with every property null becomes {}. The output is indented, so it spans several
            // lines.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast gives null for null and for objects of any other type, and the typed
            // overload returns false for null. An instance of a derived class does cast, so it is
            // compared on these properties alone, and anything the derived class adds is ignored.
            return this.Equals(input as ReqAdminSettings);
        }

        /// <summary>
        /// Returns true if ReqAdminSettings instances are equal
        /// </summary>
        /// <param name="input">Instance of ReqAdminSettings to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ReqAdminSettings input)
        {
            // There is no reference-equality shortcut. Comparing an instance with itself walks
            // every property, which still ends in true.
            if (input == null)
                return false;

            // Each clause treats two nulls as equal and a null as different from any value. So
            // null differs from false, from 0 and from the empty string. Strings compare ordinally
            // and case-sensitively, so a PaymentCurrency of "EUR" and one of "eur" are unequal,
            // and so are two TimeZone strings that name the same zone differently. The && chain
            // stops at the first property that differs.
            return 
                (
                    this.ShowCompanyInReservationBar == input.ShowCompanyInReservationBar ||
                    (this.ShowCompanyInReservationBar != null &&
                    this.ShowCompanyInReservationBar.Equals(input.ShowCompanyInReservationBar))
                ) && 
                (
                    this.ShowHotelRoomNrInReservationBar == input.ShowHotelRoomNrInReservationBar ||
                    (this.ShowHotelRoomNrInReservationBar != null &&
                    this.ShowHotelRoomNrInReservationBar.Equals(input.ShowHotelRoomNrInReservationBar))
                ) && 
                (
                    this.ShowAppProviderInReservationBar == input.ShowAppProviderInReservationBar ||
                    (this.ShowAppProviderInReservationBar != null &&
                    this.ShowAppProviderInReservationBar.Equals(input.ShowAppProviderInReservationBar))
                ) && 
                (
                    this.ShowPaymentInReservationBar == input.ShowPaymentInReservationBar ||
                    (this.ShowPaymentInReservationBar != null &&
                    this.ShowPaymentInReservationBar.Equals(input.ShowPaymentInReservationBar))
                ) && 
                (
                    this.ShowBirthdayInInputArea == input.ShowBirthdayInInputArea ||
                    (this.ShowBirthdayInInputArea != null &&
                    this.ShowBirthdayInInputArea.Equals(input.ShowBirthdayInInputArea))
                ) && 
                (
                    this.ShowSalutationInInputArea == input.ShowSalutationInInputArea ||
                    (this.ShowSalutationInInputArea != null &&
                    this.ShowSalutationInInputArea.Equals(input.ShowSalutationInInputArea))
                ) && 
                (
                    this.ShowHotelRoomsInInputArea == input.ShowHotelRoomsInInputArea ||
                    (this.ShowHotelRoomsInInputArea != null &&
                    this.ShowHotelRoomsInInputArea.Equals(input.ShowHotelRoomsInInputArea))
                ) && 
                (
                    this.ShowChildrenChairsInInputArea == input.ShowChildrenChairsInInputArea ||
                    (this.ShowChildrenChairsInInputArea != null &&
                    this.ShowChildrenChairsInInputArea.Equals(input.ShowChildrenChairsInInputArea))
                ) && 
                (
                    this.EnableManualReminder == input.EnableManualReminder ||
                    (this.EnableManualReminder != null &&
                    this.EnableManualReminder.Equals(input.EnableManualReminder))
                ) && 
                (
                    this.ShowFunctionInReservationBar == input.ShowFunctionInReservationBar ||
                    (this.ShowFunctionInReservationBar != null &&
                    this.ShowFunctionInReservationBar.Equals(input.ShowFunctionInReservationBar))
                ) && 
                (
                    this.EnableSmsNotifications == input.EnableSmsNotifications ||
                    (this.EnableSmsNotifications != null &&
                    this.EnableSmsNotifications.Equals(input.EnableSmsNotifications))
                ) && 
                (
                    this.ShowReconfirmInReservationBar == input.ShowReconfirmInReservationBar ||
                    (this.ShowReconfirmInReservationBar != null &&
                    this.ShowReconfirmInReservationBar.Equals(input.ShowReconfirmInReservationBar))
                ) && 
                (
                    this.ShowCompanyInInputArea == input.ShowCompanyInInputArea ||
                    (this.ShowCompanyInInputArea != null &&
                    this.ShowCompanyInInputArea.Equals(input.ShowCompanyInInputArea))
                ) && 
                (
                    this.EnableIdOnReservationListPrint == input.EnableIdOnReservationListPrint ||
                    (this.EnableIdOnReservationListPrint != null &&
                    this.EnableIdOnReservationListPrint.Equals(input.EnableIdOnReservationListPrint))
                ) && 
                (
                    this.ShowCreatedDateOnList == input.ShowCreatedDateOnList ||
                    (this.ShowCreatedDateOnList != null &&
                    this.ShowCreatedDateOnList.Equals(input.ShowCreatedDateOnList))
                ) && 
                (
                    this.InterfaceToCashRegisterSystem == input.InterfaceToCashRegisterSystem ||
                    (this.InterfaceToCashRegisterSystem != null &&
                    this.InterfaceToCashRegisterSystem.Equals(input.InterfaceToCashRegisterSystem))
                ) && 
                (
                    this.NotCancelAlternativeOnCheckin == input.NotCancelAlternativeOnCheckin ||
                    (this.NotCancelAlternativeOnCheckin != null &&
                    this.NotCancelAlternativeOnCheckin.Equals(input.NotCancelAlternativeOnCheckin))
                ) && 
                (
                    this.PaymentFunctionActive == input.PaymentFunctionActive ||
                    (this.PaymentFunctionActive != null &&
                    this.PaymentFunctionActive.Equals(input.PaymentFunctionActive))
                ) && 
                (
                    this.EnableDragDropAutoAssign == input.EnableDragDropAutoAssign ||
                    (this.EnableDragDropAutoAssign != null &&
                    this.EnableDragDropAutoAssign.Equals(input.EnableDragDropAutoAssign))
                ) && 
                (
                    this.AutoReloadRoomsEveryMinute == input.AutoReloadRoomsEveryMinute ||
                    (this.AutoReloadRoomsEveryMinute != null &&
                    this.AutoReloadRoomsEveryMinute.Equals(input.AutoReloadRoomsEveryMinute))
                ) && 
                (
                    this.PrintFreeTablesOnListPrint == input.PrintFreeTablesOnListPrint ||
                    (this.PrintFreeTablesOnListPrint != null &&
                    this.PrintFreeTablesOnListPrint.Equals(input.PrintFreeTablesOnListPrint))
                ) && 
                (
                    this.PaymentMode == input.PaymentMode ||
                    (this.PaymentMode != null &&
                    this.PaymentMode.Equals(input.PaymentMode))
                ) && 
                (
                    this.PaymentDepositPossibleUntil == input.PaymentDepositPossibleUntil ||
                    (this.PaymentDepositPossibleUntil != null &&
                    this.PaymentDepositPossibleUntil.Equals(input.PaymentDepositPossibleUntil))
                ) && 
                (
                    this.PaymentRemindDays == input.PaymentRemindDays ||
                    (this.PaymentRemindDays != null &&
                    this.PaymentRemindDays.Equals(input.PaymentRemindDays))
                ) && 
                (
                    this.PaymentAmount == input.PaymentAmount ||
                    (this.PaymentAmount != null &&
                    this.PaymentAmount.Equals(input.PaymentAmount))
                ) && 
                (
                    this.PaymentCurrency == input.PaymentCurrency ||
                    (this.PaymentCurrency != null &&
                    this.PaymentCurrency.Equals(input.PaymentCurrency))
                ) && 
                (
                    this.DefaultDuration == input.DefaultDuration ||
                    (this.DefaultDuration != null &&
                    this.DefaultDuration.Equals(input.DefaultDuration))
                ) && 
                (
                    this.FunctionFunctionActive == input.FunctionFunctionActive ||
                    (this.FunctionFunctionActive != null &&
                    this.FunctionFunctionActive.Equals(input.FunctionFunctionActive))
                ) && 
                (
                    this.ShowTimeInTableCell == input.ShowTimeInTableCell ||
                    (this.ShowTimeInTableCell != null &&
                    this.ShowTimeInTableCell.Equals(input.ShowTimeInTableCell))
                ) && 
                (
                    this.ShowOnlineSymbolInReservationBar == input.ShowOnlineSymbolInReservationBar ||
                    (this.ShowOnlineSymbolInReservationBar != null &&
                    this.ShowOnlineSymbolInReservationBar.Equals(input.ShowOnlineSymbolInReservationBar))
                ) && 
                (
                    this.EnableReminder == input.EnableReminder ||
                    (this.EnableReminder != null &&
                    this.EnableReminder.Equals(input.EnableReminder))
                ) && 
                (
                    this.ReminderIntervallConfirmation == input.ReminderIntervallConfirmation ||
                    (this.ReminderIntervallConfirmation != null &&
                    this.ReminderIntervallConfirmation.Equals(input.ReminderIntervallConfirmation))
                ) && 
                (
                    this.ReminderIntervallReservationDate == input.ReminderIntervallReservationDate ||
                    (this.ReminderIntervallReservationDate != null &&
                    this.ReminderIntervallReservationDate.Equals(input.ReminderIntervallReservationDate))
                ) && 
                (
                    this.AppendIcsFileOnConfirmation == input.AppendIcsFileOnConfirmation ||
                    (this.AppendIcsFileOnConfirmation != null &&
                    this.AppendIcsFileOnConfirmation.Equals(input.AppendIcsFileOnConfirmation))
                ) && 
                (
                    this.EnableFeedback == input.EnableFeedback ||
                    (this.EnableFeedback != null &&
                    this.EnableFeedback.Equals(input.EnableFeedback))
                ) && 
                (
                    this.FeedbackOnlyViaEmail == input.FeedbackOnlyViaEmail ||
                    (this.FeedbackOnlyViaEmail != null &&
                    this.FeedbackOnlyViaEmail.Equals(input.FeedbackOnlyViaEmail))
                ) && 
                (
                    this.FeedbackOnlyToCheckedinRes == input.FeedbackOnlyToCheckedinRes ||
                    (this.FeedbackOnlyToCheckedinRes != null &&
                    this.FeedbackOnlyToCheckedinRes.Equals(input.FeedbackOnlyToCheckedinRes))
                ) && 
                (
                    this.FeedbackTimeGap == input.FeedbackTimeGap ||
                    (this.FeedbackTimeGap != null &&
                    this.FeedbackTimeGap.Equals(input.FeedbackTimeGap))
                ) && 
                (
                    this.ConfirmResInWaitingList == input.ConfirmResInWaitingList ||
                    (this.ConfirmResInWaitingList != null &&
                    this.ConfirmResInWaitingList.Equals(input.ConfirmResInWaitingList))
                ) && 
                (
                    this.OnlineGastroId == input.OnlineGastroId ||
                    (this.OnlineGastroId != null &&
                    this.OnlineGastroId.Equals(input.OnlineGastroId))
                ) && 
                (
                    this.OnlineServerName == input.OnlineServerName ||
                    (this.OnlineServerName != null &&
                    this.OnlineServerName.Equals(input.OnlineServerName))
                ) && 
                (
                    this.TimeZone == input.TimeZone ||
                    (this.TimeZone != null &&
                    this.TimeZone.Equals(input.TimeZone))
                ) && 
                (
                    this.SendAdditionalNotificationToGoogle == input.SendAdditionalNotificationToGoogle ||
                    (this.SendAdditionalNotificationToGoogle != null &&
                    this.SendAdditionalNotificationToGoogle.Equals(input.SendAdditionalNotificationToGoogle))
                ) && 
                (
                    this.SendCancellationByDefault == input.SendCancellationByDefault ||
                    (this.SendCancellationByDefault != null &&
                    this.SendCancellationByDefault.Equals(input.SendCancellationByDefault))
                ) && 
                (
                    this.AutomaticOnlineLockFromTime == input.AutomaticOnlineLockFromTime ||
                    (this.AutomaticOnlineLockFromTime != null &&
                    this.AutomaticOnlineLockFromTime.Equals(input.AutomaticOnlineLockFromTime))
                ) && 
                (
                    this.AutoAssignReservations == input.AutoAssignReservations ||
                    (this.AutoAssignReservations != null &&
                    this.AutoAssignReservations.Equals(input.AutoAssignReservations))
                ) && 
                (
                    this.AutoAssignStrictRoomRequest == input.AutoAssignStrictRoomRequest ||
                    (this.AutoAssignStrictRoomRequest != null &&
                    this.AutoAssignStrictRoomRequest.Equals(input.AutoAssignStrictRoomRequest))
                ) && 
                (
                    this.IgnoreCommentsOnAutoAssign == input.IgnoreCommentsOnAutoAssign ||
                    (this.IgnoreCommentsOnAutoAssign != null &&
                    this.IgnoreCommentsOnAutoAssign.Equals(input.IgnoreCommentsOnAutoAssign))
                ) && 
                (
                    this.AutoConfirmReservations == input.AutoConfirmReservations ||
                    (this.AutoConfirmReservations != null &&
                    this.AutoConfirmReservations.Equals(input.AutoConfirmReservations))
                ) && 
                (
                    this.IgnoreCommentsOnAutoConfirm == input.IgnoreCommentsOnAutoConfirm ||
                    (this.IgnoreCommentsOnAutoConfirm != null &&
                    this.IgnoreCommentsOnAutoConfirm.Equals(input.IgnoreCommentsOnAutoConfirm))
                ) && 
                (
                    this.AutoConfirmGroupSize == input.AutoConfirmGroupSize ||
                    (this.AutoConfirmGroupSize != null &&
                    this.AutoConfirmGroupSize.Equals(input.AutoConfirmGroupSize))
                ) && 
                (
                    this.ConfirmationOfReceiptOnlyMail == input.ConfirmationOfReceiptOnlyMail ||
                    (this.ConfirmationOfReceiptOnlyMail != null &&
                    this.ConfirmationOfReceiptOnlyMail.Equals(input.ConfirmationOfReceiptOnlyMail))
                ) && 
                (
                    this.EnableConfirmationOfReceipt == input.EnableConfirmationOfReceipt ||
                    (this.EnableConfirmationOfReceipt != null &&
                    this.EnableConfirmationOfReceipt.Equals(input.EnableConfirmationOfReceipt))
                ) && 
                (
                    this.ShowHotelRoomSettings == input.ShowHotelRoomSettings ||
                    (this.ShowHotelRoomSettings != null &&
                    this.ShowHotelRoomSettings.Equals(input.ShowHotelRoomSettings))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // 41 * 59^4 is 496,811,801, and one more multiplication by 59 passes int.MaxValue, so
            // the fifth non-null property already wraps. The explicit unchecked block keeps that
            // from throwing OverflowException even when the project turns on checked arithmetic.
            unchecked // Overflow is fine, just wrap
            {
                // The hash starts at 41, and each non-null property folds in as hashCode * 59 plus
                // its own hash. With only ShowCompanyInReservationBar = true the result is 41 * 59
                // + 1 = 2420. With it set to false instead, the result is 41 * 59 + 0 = 2419. With
                // every property null it stays 41.
                int hashCode = 41;
                // A null property is skipped rather than mixed in as a fixed value, so a
                // property's position is not kept. Settings with only ShowCompanyInReservationBar
                // = true and settings with only ShowHotelRoomNrInReservationBar = true both hash
                // to 2420 while Equals calls them different. Equal hash codes therefore never
                // imply Equals; only equal objects are sure to share a hash.
                if (this.ShowCompanyInReservationBar != null)
                    hashCode = hashCode * 59 + this.ShowCompanyInReservationBar.GetHashCode();
                if (this.ShowHotelRoomNrInReservationBar != null)
                    hashCode = hashCode * 59 + this.ShowHotelRoomNrInReservationBar.GetHashCode();
                if (this.ShowAppProviderInReservationBar != null)
                    hashCode = hashCode * 59 + this.ShowAppProviderInReservationBar.GetHashCode();
                if (this.ShowPaymentInReservationBar != null)
                    hashCode = hashCode * 59 + this.ShowPaymentInReservationBar.GetHashCode();
                if (this.ShowBirthdayInInputArea != null)
                    hashCode = hashCode * 59 + this.ShowBirthdayInInputArea.GetHashCode();
                if (this.ShowSalutationInInputArea != null)
                    hashCode = hashCode * 59 + this.ShowSalutationInInputArea.GetHashCode();
                if (this.ShowHotelRoomsInInputArea != null)
                    hashCode = hashCode * 59 + this.ShowHotelRoomsInInputArea.GetHashCode();
                if (this.ShowChildrenChairsInInputArea != null)
                    hashCode = hashCode * 59 + this.ShowChildrenChairsInInputArea.GetHashCode();
                if (this.EnableManualReminder != null)
                    hashCode = hashCode * 59 + this.EnableManualReminder.GetHashCode();
                if (this.ShowFunctionInReservationBar != null)
                    hashCode = hashCode * 59 + this.ShowFunctionInReservationBar.GetHashCode();
                if (this.EnableSmsNotifications != null)
                    hashCode = hashCode * 59 + this.EnableSmsNotifications.GetHashCode();
                if (this.ShowReconfirmInReservationBar != null)
                    hashCode = hashCode * 59 + this.ShowReconfirmInReservationBar.GetHashCode();
                if (this.ShowCompanyInInputArea != null)
                    hashCode = hashCode * 59 + this.ShowCompanyInInputArea.GetHashCode();
                if (this.EnableIdOnReservationListPrint != null)
                    hashCode = hashCode * 59 + this.EnableIdOnReservationListPrint.GetHashCode();
                if (this.ShowCreatedDateOnList != null)
                    hashCode = hashCode * 59 + this.ShowCreatedDateOnList.GetHashCode();
                if (this.InterfaceToCashRegisterSystem != null)
                    hashCode = hashCode * 59 + this.InterfaceToCashRegisterSystem.GetHashCode();
                if (this.NotCancelAlternativeOnCheckin != null)
                    hashCode = hashCode * 59 + this.NotCancelAlternativeOnCheckin.GetHashCode();
                if (this.PaymentFunctionActive != null)
                    hashCode = hashCode * 59 + this.PaymentFunctionActive.GetHashCode();
                if (this.EnableDragDropAutoAssign != null)
                    hashCode = hashCode * 59 + this.EnableDragDropAutoAssign.GetHashCode();
                if (this.AutoReloadRoomsEveryMinute != null)
                    hashCode = hashCode * 59 + this.AutoReloadRoomsEveryMinute.GetHashCode();
                if (this.PrintFreeTablesOnListPrint != null)
                    hashCode = hashCode * 59 + this.PrintFreeTablesOnListPrint.GetHashCode();
                if (this.PaymentMode != null)
                    hashCode = hashCode * 59 + this.PaymentMode.GetHashCode();
                if (this.PaymentDepositPossibleUntil != null)
                    hashCode = hashCode * 59 + this.PaymentDepositPossibleUntil.GetHashCode();
                if (this.PaymentRemindDays != null)
                    hashCode = hashCode * 59 + this.PaymentRemindDays.GetHashCode();
                if (this.PaymentAmount != null)
                    hashCode = hashCode * 59 + this.PaymentAmount.GetHashCode();
                // string.GetHashCode is randomized per process in .NET. Once PaymentCurrency,
                // OnlineGastroId, OnlineServerName or TimeZone is set, the hash of the same
                // settings differs between runs. Compare hashes only inside one process and never
                // store them.
                if (this.PaymentCurrency != null)
                    hashCode = hashCode * 59 + this.PaymentCurrency.GetHashCode();
                if (this.DefaultDuration != null)
                    hashCode = hashCode * 59 + this.DefaultDuration.GetHashCode();
                if (this.FunctionFunctionActive != null)
                    hashCode = hashCode * 59 + this.FunctionFunctionActive.GetHashCode();
                if (this.ShowTimeInTableCell != null)
                    hashCode = hashCode * 59 + this.ShowTimeInTableCell.GetHashCode();
                if (this.ShowOnlineSymbolInReservationBar != null)
                    hashCode = hashCode * 59 + this.ShowOnlineSymbolInReservationBar.GetHashCode();
                if (this.EnableReminder != null)
                    hashCode = hashCode * 59 + this.EnableReminder.GetHashCode();
                if (this.ReminderIntervallConfirmation != null)
                    hashCode = hashCode * 59 + this.ReminderIntervallConfirmation.GetHashCode();
                if (this.ReminderIntervallReservationDate != null)
                    hashCode = hashCode * 59 + this.ReminderIntervallReservationDate.GetHashCode();
                if (this.AppendIcsFileOnConfirmation != null)
                    hashCode = hashCode * 59 + this.AppendIcsFileOnConfirmation.GetHashCode();
                if (this.EnableFeedback != null)
                    hashCode = hashCode * 59 + this.EnableFeedback.GetHashCode();
                if (this.FeedbackOnlyViaEmail != null)
                    hashCode = hashCode * 59 + this.FeedbackOnlyViaEmail.GetHashCode();
                if (this.FeedbackOnlyToCheckedinRes != null)
                    hashCode = hashCode * 59 + this.FeedbackOnlyToCheckedinRes.GetHashCode();
                if (this.FeedbackTimeGap != null)
                    hashCode = hashCode * 59 + this.FeedbackTimeGap.GetHashCode();
                if (this.ConfirmResInWaitingList != null)
                    hashCode = hashCode * 59 + this.ConfirmResInWaitingList.GetHashCode();
                if (this.OnlineGastroId != null)
                    hashCode = hashCode * 59 + this.OnlineGastroId.GetHashCode();
                if (this.OnlineServerName != null)
                    hashCode = hashCode * 59 + this.OnlineServerName.GetHashCode();
                if (this.TimeZone != null)
                    hashCode = hashCode * 59 + this.TimeZone.GetHashCode();
                if (this.SendAdditionalNotificationToGoogle != null)
                    hashCode = hashCode * 59 + this.SendAdditionalNotificationToGoogle.GetHashCode();
                if (this.SendCancellationByDefault != null)
                    hashCode = hashCode * 59 + this.SendCancellationByDefault.GetHashCode();
                if (this.AutomaticOnlineLockFromTime != null)
                    hashCode = hashCode * 59 + this.AutomaticOnlineLockFromTime.GetHashCode();
                if (this.AutoAssignReservations != null)
                    hashCode = hashCode * 59 + this.AutoAssignReservations.GetHashCode();
                if (this.AutoAssignStrictRoomRequest != null)
                    hashCode = hashCode * 59 + this.AutoAssignStrictRoomRequest.GetHashCode();
                if (this.IgnoreCommentsOnAutoAssign != null)
                    hashCode = hashCode * 59 + this.IgnoreCommentsOnAutoAssign.GetHashCode();
                if (this.AutoConfirmReservations != null)
                    hashCode = hashCode * 59 + this.AutoConfirmReservations.GetHashCode();
                if (this.IgnoreCommentsOnAutoConfirm != null)
                    hashCode = hashCode * 59 + this.IgnoreCommentsOnAutoConfirm.GetHashCode();
                if (this.AutoConfirmGroupSize != null)
                    hashCode = hashCode * 59 + this.AutoConfirmGroupSize.GetHashCode();
                if (this.ConfirmationOfReceiptOnlyMail != null)
                    hashCode = hashCode * 59 + this.ConfirmationOfReceiptOnlyMail.GetHashCode();
                if (this.EnableConfirmationOfReceipt != null)
                    hashCode = hashCode * 59 + this.EnableConfirmationOfReceipt.GetHashCode();
                if (this.ShowHotelRoomSettings != null)
                    hashCode = hashCode * 59 + this.ShowHotelRoomSettings.GetHashCode();
                // When every property is null, the returned hash is the seed, 41.
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No result is ever yielded, so DataAnnotations validation always passes for this
            // type. Negative or zero durations, amounts, day counts and group sizes, and unknown
            // currency or time zone strings, all get through here unchecked.
            yield break;
        }
    }
}
