namespace ValreFen.Resources.Strings {
    using System;
    
    
    internal partial class Resources {
        
        internal static string Flags {
            get {
                return ResourceManager.GetString("Flags", resourceCulture);
            }
        }
        
        internal static string Flags_Add {
            get {
                return ResourceManager.GetString("Flags_Add", resourceCulture);
            }
        }
        
        internal static string Flags_Delete {
            get {
                return ResourceManager.GetString("Flags_Delete", resourceCulture);
            }
        }
        
        internal static string Flags_DeleteConfirm {
            get {
                return ResourceManager.GetString("Flags_DeleteConfirm", resourceCulture);
            }
        }
        
        internal static string Flags_EditFlag {
            get {
                return ResourceManager.GetString("Flags_EditFlag", resourceCulture);
            }
        }
        
        internal static string Flags_Empty {
            get {
                return ResourceManager.GetString("Flags_Empty", resourceCulture);
            }
        }
        
        internal static string Flags_FlagName {
            get {
                return ResourceManager.GetString("Flags_FlagName", resourceCulture);
            }
        }
        
        internal static string Flags_NewFlag {
            get {
                return ResourceManager.GetString("Flags_NewFlag", resourceCulture);
            }
        }
        
        internal static string Flags_NoMessage {
            get {
                return ResourceManager.GetString("Flags_NoMessage", resourceCulture);
            }
        }
        
        internal static string Flags_NotificationContent {
            get {
                return ResourceManager.GetString("Flags_NotificationContent", resourceCulture);
            }
        }
        
        internal static string Flags_OnlyFlagName {
            get {
                return ResourceManager.GetString("Flags_OnlyFlagName", resourceCulture);
            }
        }
        
        internal static string Flags_Search {
            get {
                return ResourceManager.GetString("Flags_Search", resourceCulture);
            }
        }
        
        internal static string Flags_Template {
            get {
                return ResourceManager.GetString("Flags_Template", resourceCulture);
            }
        }
        
        internal static string Flags_Title {
            get {
                return ResourceManager.GetString("Flags_Title", resourceCulture);
            }
        }
        
        internal static string Flags_Tooltip {
            get {
                return ResourceManager.GetString("Flags_Tooltip", resourceCulture);
            }
        }
        
        internal static string Flags_UnknownTemplate {
            get {
                return ResourceManager.GetString("Flags_UnknownTemplate", resourceCulture);
            }
        }
        
        internal static string FnBlock_Billing {
            get {
                return ResourceManager.GetString("FnBlock_Billing", resourceCulture);
            }
        }
        
        internal static string FnBlock_Decoration {
            get {
                return ResourceManager.GetString("FnBlock_Decoration", resourceCulture);
            }
        }
        
        internal static string FnBlock_Drinks {
            get {
                return ResourceManager.GetString("FnBlock_Drinks", resourceCulture);
            }
        }
        
        internal static string FnBlock_Equipment {
            get {
                return ResourceManager.GetString("FnBlock_Equipment", resourceCulture);
            }
        }
        
        internal static string FnBlock_Info {
            get {
                return ResourceManager.GetString("FnBlock_Info", resourceCulture);
            }
        }
        
        internal static string FnBlock_Menu {
            get {
                return ResourceManager.GetString("FnBlock_Menu", resourceCulture);
            }
        }
        
        internal static string FnBlock_Notes {
            get {
                return ResourceManager.GetString("FnBlock_Notes", resourceCulture);
            }
        }
        
        internal static string FnBlock_Setup {
            get {
                return ResourceManager.GetString("FnBlock_Setup", resourceCulture);
            }
        }
        
        internal static string FnBlock_Timeline {
            get {
                return ResourceManager.GetString("FnBlock_Timeline", resourceCulture);
            }
        }
        
        internal static string FnDrink_Aperitif {
            get {
                return ResourceManager.GetString("FnDrink_Aperitif", resourceCulture);
            }
        }
        
        internal static string FnDrink_Beer {
            get {
                return ResourceManager.GetString("FnDrink_Beer", resourceCulture);
            }
        }
        
        internal static string FnDrink_Cocktail {
            get {
                return ResourceManager.GetString("FnDrink_Cocktail", resourceCulture);
            }
        }
        
        internal static string FnDrink_Coffee {
            get {
                return ResourceManager.GetString("FnDrink_Coffee", resourceCulture);
            }
        }
        
        internal static string FnDrink_Softdrink {
            get {
                return ResourceManager.GetString("FnDrink_Softdrink", resourceCulture);
            }
        }
        
        internal static string FnDrink_Spirits {
            get {
                return ResourceManager.GetString("FnDrink_Spirits", resourceCulture);
            }
        }
        
        internal static string FnDrink_Water {
            get {
                return ResourceManager.GetString("FnDrink_Water", resourceCulture);
            }
        }
        
        internal static string FnDrink_Wine {
            get {
                return ResourceManager.GetString("FnDrink_Wine", resourceCulture);
            }
        }
        
        internal static string FnEvent_Anniversary {
            get {
                return ResourceManager.GetString("FnEvent_Anniversary", resourceCulture);
            }
        }
        
        internal static string FnEvent_Baptism {
            get {
                return ResourceManager.GetString("FnEvent_Baptism", resourceCulture);
            }
        }
        
        internal static string FnEvent_Birthday {
            get {
                return ResourceManager.GetString("FnEvent_Birthday", resourceCulture);
            }
        }
        
        internal static string FnEvent_Christmas {
            get {
                return ResourceManager.GetString("FnEvent_Christmas", resourceCulture);
            }
        }
        
        internal static string FnEvent_Communion {
            get {
                return ResourceManager.GetString("FnEvent_Communion", resourceCulture);
            }
        }
        
        internal static string FnEvent_Corporate {
            get {
                return ResourceManager.GetString("FnEvent_Corporate", resourceCulture);
            }
        }
        
        internal static string FnEvent_Funeral {
            get {
                return ResourceManager.GetString("FnEvent_Funeral", resourceCulture);
            }
        }
        
        internal static string FnEvent_Meeting {
            get {
                return ResourceManager.GetString("FnEvent_Meeting", resourceCulture);
            }
        }
        
        internal static string FnEvent_Other {
            get {
                return ResourceManager.GetString("FnEvent_Other", resourceCulture);
            }
        }
        
        internal static string FnEvent_Wedding {
            get {
                return ResourceManager.GetString("FnEvent_Wedding", resourceCulture);
            }
        }
        
        internal static string FnMenu_Appetizer {
            get {
                return ResourceManager.GetString("FnMenu_Appetizer", resourceCulture);
            }
        }
        
        internal static string FnMenu_Cheese {
            get {
                return ResourceManager.GetString("FnMenu_Cheese", resourceCulture);
            }
        }
        
        internal static string FnMenu_Coffee {
            get {
                return ResourceManager.GetString("FnMenu_Coffee", resourceCulture);
            }
        }
        
        internal static string FnMenu_Dessert {
            get {
                return ResourceManager.GetString("FnMenu_Dessert", resourceCulture);
            }
        }
        
        internal static string FnMenu_Main {
            get {
                return ResourceManager.GetString("FnMenu_Main", resourceCulture);
            }
        }
        
        internal static string FnMenu_Salad {
            get {
                return ResourceManager.GetString("FnMenu_Salad", resourceCulture);
            }
        }
        
        internal static string FnMenu_Snack {
            get {
                return ResourceManager.GetString("FnMenu_Snack", resourceCulture);
            }
        }
        
        internal static string FnMenu_Soup {
            get {
                return ResourceManager.GetString("FnMenu_Soup", resourceCulture);
            }
        }
        
        internal static string FnPayment_Card {
            get {
                return ResourceManager.GetString("FnPayment_Card", resourceCulture);
            }
        }
        
        internal static string FnPayment_Cash {
            get {
                return ResourceManager.GetString("FnPayment_Cash", resourceCulture);
            }
        }
        
        internal static string FnPayment_Invoice {
            get {
                return ResourceManager.GetString("FnPayment_Invoice", resourceCulture);
            }
        }
        
        internal static string FnPayment_Transfer {
            get {
                return ResourceManager.GetString("FnPayment_Transfer", resourceCulture);
            }
        }
        
        internal static string FnSetup_Banquet {
            get {
                return ResourceManager.GetString("FnSetup_Banquet", resourceCulture);
            }
        }
        
        internal static string FnSetup_Boardroom {
            get {
                return ResourceManager.GetString("FnSetup_Boardroom", resourceCulture);
            }
        }
        
        internal static string FnSetup_Cabaret {
            get {
                return ResourceManager.GetString("FnSetup_Cabaret", resourceCulture);
            }
        }
        
        internal static string FnSetup_Classroom {
            get {
                return ResourceManager.GetString("FnSetup_Classroom", resourceCulture);
            }
        }
        
        internal static string FnSetup_Cocktail {
            get {
                return ResourceManager.GetString("FnSetup_Cocktail", resourceCulture);
            }
        }
        
        internal static string FnSetup_Hollow {
            get {
                return ResourceManager.GetString("FnSetup_Hollow", resourceCulture);
            }
        }
        
        internal static string FnSetup_Theater {
            get {
                return ResourceManager.GetString("FnSetup_Theater", resourceCulture);
            }
        }
        
        internal static string FnSetup_UShape {
            get {
                return ResourceManager.GetString("FnSetup_UShape", resourceCulture);
            }
        }
        
        internal static string FnTpl_Baptism {
            get {
                return ResourceManager.GetString("FnTpl_Baptism", resourceCulture);
            }
        }
        
        internal static string FnTpl_Birthday {
            get {
                return ResourceManager.GetString("FnTpl_Birthday", resourceCulture);
            }
        }
        
        internal static string FnTpl_Christmas {
            get {
                return ResourceManager.GetString("FnTpl_Christmas", resourceCulture);
            }
        }
        
        internal static string FnTpl_Corporate {
            get {
                return ResourceManager.GetString("FnTpl_Corporate", resourceCulture);
            }
        }
        
        internal static string FnTpl_Custom {
            get {
                return ResourceManager.GetString("FnTpl_Custom", resourceCulture);
            }
        }
        
        internal static string FnTpl_Funeral {
            get {
                return ResourceManager.GetString("FnTpl_Funeral", resourceCulture);
            }
        }
        
        internal static string FnTpl_Meeting {
            get {
                return ResourceManager.GetString("FnTpl_Meeting", resourceCulture);
            }
        }
        
        internal static string FnTpl_Wedding {
            get {
                return ResourceManager.GetString("FnTpl_Wedding", resourceCulture);
            }
        }
        
        internal static string Forward {
            get {
                return ResourceManager.GetString("Forward", resourceCulture);
            }
        }
        
        internal static string From {
            get {
                return ResourceManager.GetString("From", resourceCulture);
            }
        }
        
        internal static string Function {
            get {
                return ResourceManager.GetString("Function", resourceCulture);
            }
        }
        
        internal static string Function_AddBlock {
            get {
                return ResourceManager.GetString("Function_AddBlock", resourceCulture);
            }
        }
        
        internal static string Function_AddDrink {
            get {
                return ResourceManager.GetString("Function_AddDrink", resourceCulture);
            }
        }
        
        internal static string Function_AddEquipment {
            get {
                return ResourceManager.GetString("Function_AddEquipment", resourceCulture);
            }
        }
        
        internal static string Function_AddMenuItem {
            get {
                return ResourceManager.GetString("Function_AddMenuItem", resourceCulture);
            }
        }
        
        internal static string Function_AddTimepoint {
            get {
                return ResourceManager.GetString("Function_AddTimepoint", resourceCulture);
            }
        }
        
        internal static string Function_AllBlocksPresent {
            get {
                return ResourceManager.GetString("Function_AllBlocksPresent", resourceCulture);
            }
        }
        
        internal static string Function_AllBlockTypesExist {
            get {
                return ResourceManager.GetString("Function_AllBlockTypesExist", resourceCulture);
            }
        }
        
        internal static string Function_Amount {
            get {
                return ResourceManager.GetString("Function_Amount", resourceCulture);
            }
        }
        
        internal static string Function_ApplyChanges {
            get {
                return ResourceManager.GetString("Function_ApplyChanges", resourceCulture);
            }
        }
        
        internal static string Function_Billing {
            get {
                return ResourceManager.GetString("Function_Billing", resourceCulture);
            }
        }
        
        internal static string Function_BillingAddress {
            get {
                return ResourceManager.GetString("Function_BillingAddress", resourceCulture);
            }
        }
        
        internal static string Function_BillingNotes {
            get {
                return ResourceManager.GetString("Function_BillingNotes", resourceCulture);
            }
        }
        
        internal static string Function_Category {
            get {
                return ResourceManager.GetString("Function_Category", resourceCulture);
            }
        }
        
        internal static string Function_ChangesMessage {
            get {
                return ResourceManager.GetString("Function_ChangesMessage", resourceCulture);
            }
        }
        
        internal static string Function_ColorTheme {
            get {
                return ResourceManager.GetString("Function_ColorTheme", resourceCulture);
            }
        }
        
        internal static string Function_Course {
            get {
                return ResourceManager.GetString("Function_Course", resourceCulture);
            }
        }
        
        internal static string Function_CreatedWithSelretor {
            get {
                return ResourceManager.GetString("Function_CreatedWithSelretor", resourceCulture);
            }
        }
        
        internal static string Function_Decoration {
            get {
                return ResourceManager.GetString("Function_Decoration", resourceCulture);
            }
        }
        
        internal static string Function_DecorationDetails {
            get {
                return ResourceManager.GetString("Function_DecorationDetails", resourceCulture);
            }
        }
        
        internal static string Function_Delete {
            get {
                return ResourceManager.GetString("Function_Delete", resourceCulture);
            }
        }
        
        internal static string Function_DeleteBlock {
            get {
                return ResourceManager.GetString("Function_DeleteBlock", resourceCulture);
            }
        }
        
        internal static string Function_DeleteBlockMessage {
            get {
                return ResourceManager.GetString("Function_DeleteBlockMessage", resourceCulture);
            }
        }
        
        internal static string Function_DeleteBlocks {
            get {
                return ResourceManager.GetString("Function_DeleteBlocks", resourceCulture);
            }
        }
        
        internal static string Function_DeleteBlocksMessage {
            get {
                return ResourceManager.GetString("Function_DeleteBlocksMessage", resourceCulture);
            }
        }
        
        internal static string Function_DeleteBlocksTitle {
            get {
                return ResourceManager.GetString("Function_DeleteBlocksTitle", resourceCulture);
            }
        }
        
        internal static string Function_DeleteBlockTitle {
            get {
                return ResourceManager.GetString("Function_DeleteBlockTitle", resourceCulture);
            }
        }
        
        internal static string Function_DeleteMessage {
            get {
                return ResourceManager.GetString("Function_DeleteMessage", resourceCulture);
            }
        }
        
        internal static string Function_DeleteTitle {
            get {
                return ResourceManager.GetString("Function_DeleteTitle", resourceCulture);
            }
        }
        
        internal static string Function_Deposit {
            get {
                return ResourceManager.GetString("Function_Deposit", resourceCulture);
            }
        }
        
        internal static string Function_DishDescription {
            get {
                return ResourceManager.GetString("Function_DishDescription", resourceCulture);
            }
        }
        
        internal static string Function_Drink {
            get {
                return ResourceManager.GetString("Function_Drink", resourceCulture);
            }
        }
        
        internal static string Function_Drinks {
            get {
                return ResourceManager.GetString("Function_Drinks", resourceCulture);
            }
        }
        
        internal static string Function_Edit {
            get {
                return ResourceManager.GetString("Function_Edit", resourceCulture);
            }
        }
        
        internal static string Function_EmailBody {
            get {
                return ResourceManager.GetString("Function_EmailBody", resourceCulture);
            }
        }
        
        internal static string Function_EmailGreeting {
            get {
                return ResourceManager.GetString("Function_EmailGreeting", resourceCulture);
            }
        }
        
        internal static string Function_EmailSubject {
            get {
                return ResourceManager.GetString("Function_EmailSubject", resourceCulture);
            }
        }
        
        internal static string Function_Equipment {
            get {
                return ResourceManager.GetString("Function_Equipment", resourceCulture);
            }
        }
        
        internal static string Function_EventTitle {
            get {
                return ResourceManager.GetString("Function_EventTitle", resourceCulture);
            }
        }
        
        internal static string Function_ExpectedGuests {
            get {
                return ResourceManager.GetString("Function_ExpectedGuests", resourceCulture);
            }
        }
        
        internal static string Function_FlowerDecoration {
            get {
                return ResourceManager.GetString("Function_FlowerDecoration", resourceCulture);
            }
        }
        
        internal static string Function_Flowers {
            get {
                return ResourceManager.GetString("Function_Flowers", resourceCulture);
            }
        }
        
        internal static string Function_GrandTotal {
            get {
                return ResourceManager.GetString("Function_GrandTotal", resourceCulture);
            }
        }
        
        internal static string Function_Guests {
            get {
                return ResourceManager.GetString("Function_Guests", resourceCulture);
            }
        }
        
        internal static string Function_IncludePrices {
            get {
                return ResourceManager.GetString("Function_IncludePrices", resourceCulture);
            }
        }
        
        internal static string Function_IncludePricesMessage {
            get {
                return ResourceManager.GetString("Function_IncludePricesMessage", resourceCulture);
            }
        }
        
        internal static string Function_IncludePricesPrintMessage {
            get {
                return ResourceManager.GetString("Function_IncludePricesPrintMessage", resourceCulture);
            }
        }
        
        internal static string Function_IncludePricesTitle {
            get {
                return ResourceManager.GetString("Function_IncludePricesTitle", resourceCulture);
            }
        }
        
        internal static string Function_Info {
            get {
                return ResourceManager.GetString("Function_Info", resourceCulture);
            }
        }
        
        internal static string Function_Menu {
            get {
                return ResourceManager.GetString("Function_Menu", resourceCulture);
            }
        }
        
        internal static string Function_Notes {
            get {
                return ResourceManager.GetString("Function_Notes", resourceCulture);
            }
        }
        
        internal static string Function_Occasion {
            get {
                return ResourceManager.GetString("Function_Occasion", resourceCulture);
            }
        }
        
        internal static string Function_Overview {
            get {
                return ResourceManager.GetString("Function_Overview", resourceCulture);
            }
        }
        
        internal static string Function_Paid {
            get {
                return ResourceManager.GetString("Function_Paid", resourceCulture);
            }
        }
        
        internal static string Function_Payment {
            get {
                return ResourceManager.GetString("Function_Payment", resourceCulture);
            }
        }
        
        internal static string Function_PaymentMethod {
            get {
                return ResourceManager.GetString("Function_PaymentMethod", resourceCulture);
            }
        }
        
        internal static string Function_Price {
            get {
                return ResourceManager.GetString("Function_Price", resourceCulture);
            }
        }
        
        internal static string Function_PrintedAt {
            get {
                return ResourceManager.GetString("Function_PrintedAt", resourceCulture);
            }
        }
        
        internal static string Function_Qty {
            get {
                return ResourceManager.GetString("Function_Qty", resourceCulture);
            }
        }
        
        internal static string Function_Quantity {
            get {
                return ResourceManager.GetString("Function_Quantity", resourceCulture);
            }
        }
        
        internal static string Function_Seating {
            get {
                return ResourceManager.GetString("Function_Seating", resourceCulture);
            }
        }
        
        internal static string Function_SendByEmail {
            get {
                return ResourceManager.GetString("Function_SendByEmail", resourceCulture);
            }
        }
        
        internal static string Function_Setup {
            get {
                return ResourceManager.GetString("Function_Setup", resourceCulture);
            }
        }
        
        internal static string Function_SetupNotes {
            get {
                return ResourceManager.GetString("Function_SetupNotes", resourceCulture);
            }
        }
        
        internal static string Function_Sort {
            get {
                return ResourceManager.GetString("Function_Sort", resourceCulture);
            }
        }
        
        internal static string Function_SubtotalDrinks {
            get {
                return ResourceManager.GetString("Function_SubtotalDrinks", resourceCulture);
            }
        }
        
        internal static string Function_SubtotalMenu {
            get {
                return ResourceManager.GetString("Function_SubtotalMenu", resourceCulture);
            }
        }
        
        internal static string Function_Sum {
            get {
                return ResourceManager.GetString("Function_Sum", resourceCulture);
            }
        }
        
        internal static string Function_Summary {
            get {
                return ResourceManager.GetString("Function_Summary", resourceCulture);
            }
        }
        
        internal static string Function_TableCount {
            get {
                return ResourceManager.GetString("Function_TableCount", resourceCulture);
            }
        }
        
        internal static string Function_TableSetup {
            get {
                return ResourceManager.GetString("Function_TableSetup", resourceCulture);
            }
        }
        
        internal static string Function_Theme {
            get {
                return ResourceManager.GetString("Function_Theme", resourceCulture);
            }
        }
        
        internal static string Function_Time {
            get {
                return ResourceManager.GetString("Function_Time", resourceCulture);
            }
        }
        
        internal static string Function_Timeline {
            get {
                return ResourceManager.GetString("Function_Timeline", resourceCulture);
            }
        }
        
        internal static string Function_TotalAmount {
            get {
                return ResourceManager.GetString("Function_TotalAmount", resourceCulture);
            }
        }
        
        internal static string Function_TotalAmountEuro {
            get {
                return ResourceManager.GetString("Function_TotalAmountEuro", resourceCulture);
            }
        }
        
        internal static string Function_UnknownBlockType {
            get {
                return ResourceManager.GetString("Function_UnknownBlockType", resourceCulture);
            }
        }
        
        internal static string Function_V4LegacyInfo {
            get {
                return ResourceManager.GetString("Function_V4LegacyInfo", resourceCulture);
            }
        }
        
        internal static string Function_WithoutPrices {
            get {
                return ResourceManager.GetString("Function_WithoutPrices", resourceCulture);
            }
        }
        
        internal static string Function_WithPrices {
            get {
                return ResourceManager.GetString("Function_WithPrices", resourceCulture);
            }
        }
        
        internal static string Guest {
            get {
                return ResourceManager.GetString("Guest", resourceCulture);
            }
        }
        
        internal static string Guests {
            get {
                return ResourceManager.GetString("Guests", resourceCulture);
            }
        }
        
        internal static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        internal static string Help_ReservationDialog {
            get {
                return ResourceManager.GetString("Help_ReservationDialog", resourceCulture);
            }
        }
        
        internal static string Help_StartTour {
            get {
                return ResourceManager.GetString("Help_StartTour", resourceCulture);
            }
        }
        
        internal static string Hidden {
            get {
                return ResourceManager.GetString("Hidden", resourceCulture);
            }
        }
        
        internal static string Hotel_AddRoom {
            get {
                return ResourceManager.GetString("Hotel_AddRoom", resourceCulture);
            }
        }
        
        internal static string Hotel_AddUnit {
            get {
                return ResourceManager.GetString("Hotel_AddUnit", resourceCulture);
            }
        }
        
        internal static string Hotel_DeleteRoom {
            get {
                return ResourceManager.GetString("Hotel_DeleteRoom", resourceCulture);
            }
        }
        
        internal static string Hotel_DeleteRoomConfirm {
            get {
                return ResourceManager.GetString("Hotel_DeleteRoomConfirm", resourceCulture);
            }
        }
        
        internal static string Hotel_DeleteUnit {
            get {
                return ResourceManager.GetString("Hotel_DeleteUnit", resourceCulture);
            }
        }
        
        internal static string Hotel_DeleteUnitConfirm {
            get {
                return ResourceManager.GetString("Hotel_DeleteUnitConfirm", resourceCulture);
            }
        }
        
        internal static string Hotel_DragRoom {
            get {
                return ResourceManager.GetString("Hotel_DragRoom", resourceCulture);
            }
        }
        
        internal static string Hotel_DragUnit {
            get {
                return ResourceManager.GetString("Hotel_DragUnit", resourceCulture);
            }
        }
        
        internal static string Hotel_EditRoom {
            get {
                return ResourceManager.GetString("Hotel_EditRoom", resourceCulture);
            }
        }
        
        internal static string Hotel_EditUnit {
            get {
                return ResourceManager.GetString("Hotel_EditUnit", resourceCulture);
            }
        }
        
        internal static string Hotel_Empty {
            get {
                return ResourceManager.GetString("Hotel_Empty", resourceCulture);
            }
        }
        
        internal static string Hotel_NewRoom {
            get {
                return ResourceManager.GetString("Hotel_NewRoom", resourceCulture);
            }
        }
        
        internal static string Hotel_NewUnit {
            get {
                return ResourceManager.GetString("Hotel_NewUnit", resourceCulture);
            }
        }
        
        internal static string Hotel_NoRooms {
            get {
                return ResourceManager.GetString("Hotel_NoRooms", resourceCulture);
            }
        }
        
        internal static string Hotel_Room {
            get {
                return ResourceManager.GetString("Hotel_Room", resourceCulture);
            }
        }
        
        internal static string Hotel_Rooms {
            get {
                return ResourceManager.GetString("Hotel_Rooms", resourceCulture);
            }
        }
        
        internal static string Hotel_SearchRoom {
            get {
                return ResourceManager.GetString("Hotel_SearchRoom", resourceCulture);
            }
        }
        
        internal static string Hotel_SortUnits {
            get {
                return ResourceManager.GetString("Hotel_SortUnits", resourceCulture);
            }
        }
        
        internal static string Hotel_Title {
            get {
                return ResourceManager.GetString("Hotel_Title", resourceCulture);
            }
        }
        
        internal static string Hotel_Unit {
            get {
                return ResourceManager.GetString("Hotel_Unit", resourceCulture);
            }
        }
        
        internal static string Hotel_Units {
            get {
                return ResourceManager.GetString("Hotel_Units", resourceCulture);
            }
        }
        
        internal static string HotelRoom_NoRoomsAvailable {
            get {
                return ResourceManager.GetString("HotelRoom_NoRoomsAvailable", resourceCulture);
            }
        }
        
        internal static string HotelRoom_Selection {
            get {
                return ResourceManager.GetString("HotelRoom_Selection", resourceCulture);
            }
        }
        
        internal static string HotelUnits_Tooltip {
            get {
                return ResourceManager.GetString("HotelUnits_Tooltip", resourceCulture);
            }
        }
        
        internal static string Important {
            get {
                return ResourceManager.GetString("Important", resourceCulture);
            }
        }
        
        internal static string Inactive {
            get {
                return ResourceManager.GetString("Inactive", resourceCulture);
            }
        }
        
        internal static string Info {
            get {
                return ResourceManager.GetString("Info", resourceCulture);
            }
        }
        
        internal static string InsertVariable {
            get {
                return ResourceManager.GetString("InsertVariable", resourceCulture);
            }
        }
        
        internal static string Interface_CashRegister {
            get {
                return ResourceManager.GetString("Interface_CashRegister", resourceCulture);
            }
        }
        
        internal static string Interface_HotelSoftware {
            get {
                return ResourceManager.GetString("Interface_HotelSoftware", resourceCulture);
            }
        }
        
        internal static string Interface_Title {
            get {
                return ResourceManager.GetString("Interface_Title", resourceCulture);
            }
        }
        
        internal static string Interface_Tooltip {
            get {
                return ResourceManager.GetString("Interface_Tooltip", resourceCulture);
            }
        }
        
        internal static string LastName {
            get {
                return ResourceManager.GetString("LastName", resourceCulture);
            }
        }
        
        internal static string Left {
            get {
                return ResourceManager.GetString("Left", resourceCulture);
            }
        }
        
        internal static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        internal static string Loading_Settings {
            get {
                return ResourceManager.GetString("Loading_Settings", resourceCulture);
            }
        }
        
        internal static string Locks_14Days {
            get {
                return ResourceManager.GetString("Locks_14Days", resourceCulture);
            }
        }
        
        internal static string Locks_180Days {
            get {
                return ResourceManager.GetString("Locks_180Days", resourceCulture);
            }
        }
        
        internal static string Locks_1Day {
            get {
                return ResourceManager.GetString("Locks_1Day", resourceCulture);
            }
        }
        
        internal static string Locks_30Days {
            get {
                return ResourceManager.GetString("Locks_30Days", resourceCulture);
            }
        }
        
        internal static string Locks_365Days {
            get {
                return ResourceManager.GetString("Locks_365Days", resourceCulture);
            }
        }
        
        internal static string Locks_6Months {
            get {
                return ResourceManager.GetString("Locks_6Months", resourceCulture);
            }
        }
        
        internal static string Locks_7Days {
            get {
                return ResourceManager.GetString("Locks_7Days", resourceCulture);
            }
        }
        
        internal static string Locks_90Days {
            get {
                return ResourceManager.GetString("Locks_90Days", resourceCulture);
            }
        }
        
        internal static string Locks_AllSlots {
            get {
                return ResourceManager.GetString("Locks_AllSlots", resourceCulture);
            }
        }
        
        internal static string Locks_ApplyToAll {
            get {
                return ResourceManager.GetString("Locks_ApplyToAll", resourceCulture);
            }
        }
        
        internal static string Locks_AutoLock {
            get {
                return ResourceManager.GetString("Locks_AutoLock", resourceCulture);
            }
        }
        
        internal static string Locks_AutoLock_Tooltip {
            get {
                return ResourceManager.GetString("Locks_AutoLock_Tooltip", resourceCulture);
            }
        }
        
        internal static string Locks_ChooseTime {
            get {
                return ResourceManager.GetString("Locks_ChooseTime", resourceCulture);
            }
        }
        
        internal static string Locks_Closed {
            get {
                return ResourceManager.GetString("Locks_Closed", resourceCulture);
            }
        }
        
        internal static string Locks_Concurrent {
            get {
                return ResourceManager.GetString("Locks_Concurrent", resourceCulture);
            }
        }
        
        internal static string Locks_ConfirmDelete {
            get {
                return ResourceManager.GetString("Locks_ConfirmDelete", resourceCulture);
            }
        }
        
        internal static string Locks_ConfirmDeleteMultiple {
            get {
                return ResourceManager.GetString("Locks_ConfirmDeleteMultiple", resourceCulture);
            }
        }
        
        internal static string Locks_Created {
            get {
                return ResourceManager.GetString("Locks_Created", resourceCulture);
            }
        }
        
        internal static string Locks_CreateFailed {
            get {
                return ResourceManager.GetString("Locks_CreateFailed", resourceCulture);
            }
        }
        
        internal static string Locks_CreateNew {
            get {
                return ResourceManager.GetString("Locks_CreateNew", resourceCulture);
            }
        }
        
        internal static string Locks_DateRange {
            get {
                return ResourceManager.GetString("Locks_DateRange", resourceCulture);
            }
        }
        
        internal static string Locks_DeleteConfirm {
            get {
                return ResourceManager.GetString("Locks_DeleteConfirm", resourceCulture);
            }
        }
        
        internal static string Locks_Deleted {
            get {
                return ResourceManager.GetString("Locks_Deleted", resourceCulture);
            }
        }
        
        internal static string Locks_DeletedCount {
            get {
                return ResourceManager.GetString("Locks_DeletedCount", resourceCulture);
            }
        }
        
        internal static string Locks_DeletedSuccess {
            get {
                return ResourceManager.GetString("Locks_DeletedSuccess", resourceCulture);
            }
        }
        
        internal static string Locks_DeleteError {
            get {
                return ResourceManager.GetString("Locks_DeleteError", resourceCulture);
            }
        }
        
        internal static string Locks_DeleteLock {
            get {
                return ResourceManager.GetString("Locks_DeleteLock", resourceCulture);
            }
        }
        
        internal static string Locks_DeleteLocks {
            get {
                return ResourceManager.GetString("Locks_DeleteLocks", resourceCulture);
            }
        }
        
        internal static string Locks_DeleteMessage {
            get {
                return ResourceManager.GetString("Locks_DeleteMessage", resourceCulture);
            }
        }
        
        internal static string Locks_DeselectAll {
            get {
                return ResourceManager.GetString("Locks_DeselectAll", resourceCulture);
            }
        }
        
        internal static string Locks_Disabled {
            get {
                return ResourceManager.GetString("Locks_Disabled", resourceCulture);
            }
        }
        
        internal static string Locks_Edit {
            get {
                return ResourceManager.GetString("Locks_Edit", resourceCulture);
            }
        }
        
        internal static string Locks_EditSelected {
            get {
                return ResourceManager.GetString("Locks_EditSelected", resourceCulture);
            }
        }
        
        internal static string Locks_EndBeforeStart {
            get {
                return ResourceManager.GetString("Locks_EndBeforeStart", resourceCulture);
            }
        }
        
        internal static string Locks_ExpertMode {
            get {
                return ResourceManager.GetString("Locks_ExpertMode", resourceCulture);
            }
        }
        
        internal static string Locks_ExpertMode_Info1 {
            get {
                return ResourceManager.GetString("Locks_ExpertMode_Info1", resourceCulture);
            }
        }
    }
}
