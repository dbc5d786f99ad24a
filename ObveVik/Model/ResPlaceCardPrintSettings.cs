/*
 * Holds 113 string settings as one flat, mutable record. There are eight sheet-wide values (font
 * size, three FreiText values, a grid and a page size) and fifteen groups of seven per-element
 * values: colour, font family, font size, two alignments, position and visibility. The constructor
 * copies optional arguments into auto-properties, and data-contract names give each property its
 * JSON key, which ToJson writes through Json.NET. ToString, Equals and GetHashCode walk the same
 * 113 properties in the same order, and Validate checks nothing. A new property must therefore be
 * added to the constructor and all three walks together.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ObveVik.Model
{
    /// <summary>
    /// ResPlaceCardPrintSettings
    /// </summary>
    [DataContract]
    public class ResPlaceCardPrintSettings : IEquatable<ResPlaceCardPrintSettings>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResPlaceCardPrintSettings" /> class.
        /// </summary>
        /// <param name="fontSize">fontSize.</param>
        /// <param name="freiText1">freiText1.</param>
        /// <param name="freiText2">freiText2.</param>
        /// <param name="freiText3">freiText3.</param>
        /// <param name="numberOfColumns">numberOfColumns.</param>
        /// <param name="numberOfRows">numberOfRows.</param>
        /// <param name="pageHeight">pageHeight.</param>
        /// <param name="pageWidth">pageWidth.</param>
        /// <param name="salutationColor">salutationColor.</param>
        /// <param name="salutationFontFamily">salutationFontFamily.</param>
        /// <param name="salutationFontSize">salutationFontSize.</param>
        /// <param name="salutationHorizontalAlignment">salutationHorizontalAlignment.</param>
        /// <param name="salutationPositionInMm">salutationPositionInMm.</param>
        /// <param name="salutationVerticalAlignment">salutationVerticalAlignment.</param>
        /// <param name="salutationVisibility">salutationVisibility.</param>
        /// <param name="dateColor">dateColor.</param>
        /// <param name="dateFontFamily">dateFontFamily.</param>
        /// <param name="dateFontSize">dateFontSize.</param>
        /// <param name="dateHorizontalAlignment">dateHorizontalAlignment.</param>
        /// <param name="datePositionInMm">datePositionInMm.</param>
        /// <param name="dateVerticalAlignment">dateVerticalAlignment.</param>
        /// <param name="dateVisibility">dateVisibility.</param>
        /// <param name="endTimeColor">endTimeColor.</param>
        /// <param name="endTimeFontFamily">endTimeFontFamily.</param>
        /// <param name="endTimeFontSize">endTimeFontSize.</param>
        /// <param name="endTimeHorizontalAlignment">endTimeHorizontalAlignment.</param>
        /// <param name="endTimePositionInMm">endTimePositionInMm.</param>
        /// <param name="endTimeVerticalAlignment">endTimeVerticalAlignment.</param>
        /// <param name="endTimeVisibility">endTimeVisibility.</param>
        /// <param name="customText1Color">customText1Color.</param>
        /// <param name="customText1FontFamily">customText1FontFamily.</param>
        /// <param name="customText1FontSize">customText1FontSize.</param>
        /// <param name="customText1HorizontalAlignment">customText1HorizontalAlignment.</param>
        /// <param name="customText1PositionInMm">customText1PositionInMm.</param>
        /// <param name="customText1VerticalAlignment">customText1VerticalAlignment.</param>
        /// <param name="customText1Visibility">customText1Visibility.</param>
        /// <param name="customText2Color">customText2Color.</param>
        /// <param name="customText2FontFamily">customText2FontFamily.</param>
        /// <param name="customText2FontSize">customText2FontSize.</param>
        /// <param name="customText2HorizontalAlignment">customText2HorizontalAlignment.</param>
        /// <param name="customText2PositionInMm">customText2PositionInMm.</param>
        /// <param name="customText2VerticalAlignment">customText2VerticalAlignment.</param>
        /// <param name="customText2Visibility">customText2Visibility.</param>
        /// <param name="customText3Color">customText3Color.</param>
        /// <param name="customText3FontFamily">customText3FontFamily.</param>
        /// <param name="customText3FontSize">customText3FontSize.</param>
        /// <param name="customText3HorizontalAlignment">customText3HorizontalAlignment.</param>
        /// <param name="customText3PositionInMm">customText3PositionInMm.</param>
        /// <param name="customText3VerticalAlignment">customText3VerticalAlignment.</param>
        /// <param name="customText3Visibility">customText3Visibility.</param>
        /// <param name="lastNameColor">lastNameColor.</param>
        /// <param name="lastNameFontFamily">lastNameFontFamily.</param>
        /// <param name="lastNameFontSize">lastNameFontSize.</param>
        /// <param name="lastNameHorizontalAlignment">lastNameHorizontalAlignment.</param>
        /// <param name="lastNamePositionInMm">lastNamePositionInMm.</param>
        /// <param name="lastNameVerticalAlignment">lastNameVerticalAlignment.</param>
        /// <param name="lastNameVisibility">lastNameVisibility.</param>
        /// <param name="lastName2Color">lastName2Color.</param>
        /// <param name="lastName2FontFamily">lastName2FontFamily.</param>
        /// <param name="lastName2FontSize">lastName2FontSize.</param>
        /// <param name="lastName2HorizontalAlignment">lastName2HorizontalAlignment.</param>
        /// <param name="lastName2PositionInMm">lastName2PositionInMm.</param>
        /// <param name="lastName2VerticalAlignment">lastName2VerticalAlignment.</param>
        /// <param name="lastName2Visibility">lastName2Visibility.</param>
        /// <param name="guestCountColor">guestCountColor.</param>
        /// <param name="guestCountFontFamily">guestCountFontFamily.</param>
        /// <param name="guestCountFontSize">guestCountFontSize.</param>
        /// <param name="guestCountHorizontalAlignment">guestCountHorizontalAlignment.</param>
        /// <param name="guestCountPositionInMm">guestCountPositionInMm.</param>
        /// <param name="guestCountVerticalAlignment">guestCountVerticalAlignment.</param>
        /// <param name="guestCountVisibility">guestCountVisibility.</param>
        /// <param name="guestCountInfoTextColor">guestCountInfoTextColor.</param>
        /// <param name="guestCountInfoTextFontFamily">guestCountInfoTextFontFamily.</param>
        /// <param name="guestCountInfoTextFontSize">guestCountInfoTextFontSize.</param>
        /// <param name="guestCountInfoTextHorizontalAlignment">guestCountInfoTextHorizontalAlignment.</param>
        /// <param name="guestCountInfoTextPositionInMm">guestCountInfoTextPositionInMm.</param>
        /// <param name="guestCountInfoTextVerticalAlignment">guestCountInfoTextVerticalAlignment.</param>
        /// <param name="guestCountInfoTextVisibility">guestCountInfoTextVisibility.</param>
        /// <param name="specialColor">specialColor.</param>
        /// <param name="specialFontFamily">specialFontFamily.</param>
        /// <param name="specialFontSize">specialFontSize.</param>
        /// <param name="specialHorizontalAlignment">specialHorizontalAlignment.</param>
        /// <param name="specialPositionInMm">specialPositionInMm.</param>
        /// <param name="specialVerticalAlignment">specialVerticalAlignment.</param>
        /// <param name="specialVisibility">specialVisibility.</param>
        /// <param name="tablesColor">tablesColor.</param>
        /// <param name="tablesFontFamily">tablesFontFamily.</param>
        /// <param name="tablesFontSize">tablesFontSize.</param>
        /// <param name="tablesHorizontalAlignment">tablesHorizontalAlignment.</param>
        /// <param name="tablesPositionInMm">tablesPositionInMm.</param>
        /// <param name="tablesVerticalAlignment">tablesVerticalAlignment.</param>
        /// <param name="tablesVisibility">tablesVisibility.</param>
        /// <param name="startTimeColor">startTimeColor.</param>
        /// <param name="startTimeFontFamily">startTimeFontFamily.</param>
        /// <param name="startTimeFontSize">startTimeFontSize.</param>
        /// <param name="startTimeHorizontalAlignment">startTimeHorizontalAlignment.</param>
        /// <param name="startTimePositionInMm">startTimePositionInMm.</param>
        /// <param name="startTimeVerticalAlignment">startTimeVerticalAlignment.</param>
        /// <param name="startTimeVisibility">startTimeVisibility.</param>
        /// <param name="firstNameColor">firstNameColor.</param>
        /// <param name="firstNameFontFamily">firstNameFontFamily.</param>
        /// <param name="firstNameFontSize">firstNameFontSize.</param>
        /// <param name="firstNameHorizontalAlignment">firstNameHorizontalAlignment.</param>
        /// <param name="firstNamePositionInMm">firstNamePositionInMm.</param>
        /// <param name="firstNameVerticalAlignment">firstNameVerticalAlignment.</param>
        /// <param name="firstNameVisibility">firstNameVisibility.</param>
        /// <param name="roomRequestColor">roomRequestColor.</param>
        /// <param name="roomRequestFontFamily">roomRequestFontFamily.</param>
        /// <param name="roomRequestFontSize">roomRequestFontSize.</param>
        /// <param name="roomRequestHorizontalAlignment">roomRequestHorizontalAlignment.</param>
        /// <param name="roomRequestPositionInMm">roomRequestPositionInMm.</param>
        /// <param name="roomRequestVerticalAlignment">roomRequestVerticalAlignment.</param>
        /// <param name="roomRequestVisibility">roomRequestVisibility.</param>
        public ResPlaceCardPrintSettings(string fontSize = default(string), string freiText1 = default(string), string freiText2 = default(string), string freiText3 = default(string), string numberOfColumns = default(string), string numberOfRows = default(string), string pageHeight = default(string), string pageWidth = default(string), string salutationColor = default(string), string salutationFontFamily = default(string), string salutationFontSize = default(string), string salutationHorizontalAlignment = default(string), string salutationPositionInMm = default(string), string salutationVerticalAlignment = default(string), string salutationVisibility = default(string), string dateColor = default(string), string dateFontFamily = default(string), string dateFontSize = default(string), string dateHorizontalAlignment = default(string), string datePositionInMm = default(string), string dateVerticalAlignment = default(string), string dateVisibility = default(string), string endTimeColor = default(string), string endTimeFontFamily = default(string), string endTimeFontSize = default(string), string endTimeHorizontalAlignment = default(string), string endTimePositionInMm = default(string), string endTimeVerticalAlignment = default(string), string endTimeVisibility = default(string), string customText1Color = default(string), string customText1FontFamily = default(string), string customText1FontSize = default(string), string customText1HorizontalAlignment = default(string), string customText1PositionInMm = default(string), string customText1VerticalAlignment = default(string), string customText1Visibility = default(string), string customText2Color = default(string), string customText2FontFamily = default(string), string customText2FontSize = default(string), string customText2HorizontalAlignment = default(string), string customText2PositionInMm = default(string), string customText2VerticalAlignment = default(string), string customText2Visibility = default(string), string customText3Color = default(string), string customText3FontFamily = default(string), string customText3FontSize = default(string), string customText3HorizontalAlignment = default(string), string customText3PositionInMm = default(string), string customText3VerticalAlignment = default(string), string customText3Visibility = default(string), string lastNameColor = default(string), string lastNameFontFamily = default(string), string lastNameFontSize = default(string), string lastNameHorizontalAlignment = default(string), string lastNamePositionInMm = default(string), string lastNameVerticalAlignment = default(string), string lastNameVisibility = default(string), string lastName2Color = default(string), string lastName2FontFamily = default(string), string lastName2FontSize = default(string), string lastName2HorizontalAlignment = default(string), string lastName2PositionInMm = default(string), string lastName2VerticalAlignment = default(string), string lastName2Visibility = default(string), string guestCountColor = default(string), string guestCountFontFamily = default(string), string guestCountFontSize = default(string), string guestCountHorizontalAlignment = default(string), string guestCountPositionInMm = default(string), string guestCountVerticalAlignment = default(string), string guestCountVisibility = default(string), string guestCountInfoTextColor = default(string), string guestCountInfoTextFontFamily = default(string), string guestCountInfoTextFontSize = default(string), string guestCountInfoTextHorizontalAlignment = default(string), string guestCountInfoTextPositionInMm = default(string), string guestCountInfoTextVerticalAlignment = default(string), string guestCountInfoTextVisibility = default(string), string specialColor = default(string), string specialFontFamily = default(string), string specialFontSize = default(string), string specialHorizontalAlignment = default(string), string specialPositionInMm = default(string), string specialVerticalAlignment = default(string), string specialVisibility = default(string), string tablesColor = default(string), string tablesFontFamily = default(string), string tablesFontSize = default(string), string tablesHorizontalAlignment = default(string), string tablesPositionInMm = default(string), string tablesVerticalAlignment = default(string), string tablesVisibility = default(string), string startTimeColor = default(string), string startTimeFontFamily = default(string), string startTimeFontSize = default(string), string startTimeHorizontalAlignment = default(string), string startTimePositionInMm = default(string), string startTimeVerticalAlignment = default(string), string startTimeVisibility = default(string), string firstNameColor = default(string), string firstNameFontFamily = default(string), string firstNameFontSize = default(string), string firstNameHorizontalAlignment = default(string), string firstNamePositionInMm = default(string), string firstNameVerticalAlignment = default(string), string firstNameVisibility = default(string), string roomRequestColor = default(string), string roomRequestFontFamily = default(string), string roomRequestFontSize = default(string), string roomRequestHorizontalAlignment = default(string), string roomRequestPositionInMm = default(string), string roomRequestVerticalAlignment = default(string), string roomRequestVisibility = default(string))
        {
            // Every parameter defaults to null. A call such as new
            // ResPlaceCardPrintSettings(fontSize: "12") therefore sets FontSize to "12" and leaves
            // the other 112 properties null. The assignments are plain auto-property stores with
            // no side effects, so their order here makes no difference. No argument is checked,
            // trimmed or converted, so whatever text the caller passes is exactly what the object
            // holds afterwards.
            this.FontSize = fontSize;
            // FreiText1 to FreiText3 are parameters 2 to 4. Every parameter is a string, so a
            // positional call that drops or shifts one argument still compiles and quietly stores
            // every later value in the wrong property. Named arguments, as in freiText2: "x", tie
            // each value to its property, so a positional mistake cannot move it.
            this.FreiText1 = freiText1;
            // The three FreiText values are independent properties. Setting FreiText2 while
            // FreiText1 stays null is allowed, and ToJson then writes only the "FreiText2" key.
            this.FreiText2 = freiText2;
            this.FreiText3 = freiText3;
            // NumberOfColumns and NumberOfRows arrive as text, not integers, and nothing here
            // converts them. "3" and "three" are both stored as given, and only a consumer that
            // parses the value can reject the second. Zero, negative or empty grid values are
            // likewise accepted unchanged.
            this.NumberOfColumns = numberOfColumns;
            // A null here stays null. Because the data member sets EmitDefaultValue to false,
            // ToJson then leaves the "NumberOfRows" key out entirely rather than writing it with a
            // null value.
            this.NumberOfRows = numberOfRows;
            // PageHeight and PageWidth, parameters 7 and 8, are also strings, so no unit or number
            // format is imposed. "210" and "210.0" are different values to Equals and GetHashCode,
            // even if a consumer would read them as the same size.
            this.PageHeight = pageHeight;
            // This is the last of the eight settings not tied to a card element. Their JSON keys
            // match the property names exactly, for example "PageWidth". The grouped settings that
            // follow put an underscore between the element and the attribute instead.
            this.PageWidth = pageWidth;
            // Salutation group, parameters 9 to 15, with the attributes in the order Color,
            // FontFamily, FontSize, HorizontalAlignment, PositionInMm, VerticalAlignment,
            // Visibility. Every later group uses the same order. For example, salutationColor:
            // "red" alone makes ToJson write a single key, "Salutation_Color", with the value
            // "red".
            this.SalutationColor = salutationColor;
            // The font family is free text. Nothing here checks it against any list, so a misspelt
            // family name is stored, printed, serialised and compared like any other string.
            this.SalutationFontFamily = salutationFontFamily;
            // This per-element font size is a separate property from the sheet-wide FontSize
            // passed first. Nothing in this class derives one from the other or falls back from
            // one to the other when a value is null.
            this.SalutationFontSize = salutationFontSize;
            // Both alignments are plain strings rather than enums. Equals compares them
            // case-sensitively, so two objects that differ only in "Left" versus "left" are
            // unequal and usually hash differently.
            this.SalutationHorizontalAlignment = salutationHorizontalAlignment;
            // PositionInMm holds a single string, not separate coordinates. Its name says
            // millimetres, but nothing here parses or converts it, so its format is only what the
            // producer and the consumer of the value agree on.
            this.SalutationPositionInMm = salutationPositionInMm;
            // The vertical alignment is kept apart from the horizontal one. Setting either leaves
            // the other null unless it is passed as well.
            this.SalutationVerticalAlignment = salutationVerticalAlignment;
            // Visibility is text rather than a bool. "true", "True" and "1" are therefore stored
            // and compared as three different values, and a null visibility is left out of the
            // JSON instead of being written as false.
            this.SalutationVisibility = salutationVisibility;
            // Date group, parameters 16 to 22, with JSON keys Date_Color through Date_Visibility.
            // Its seven properties follow the same attribute order as the Salutation group, and
            // the ToString, Equals and GetHashCode walks repeat that order.
            this.DateColor = dateColor;
            this.DateFontFamily = dateFontFamily;
            this.DateFontSize = dateFontSize;
            // Each group has its own alignment pair. Setting DateHorizontalAlignment changes only
            // that property, and no other element inherits or shares it.
            this.DateHorizontalAlignment = dateHorizontalAlignment;
            this.DatePositionInMm = datePositionInMm;
            this.DateVerticalAlignment = dateVerticalAlignment;
            this.DateVisibility = dateVisibility;
            // EndTime group, parameters 23 to 29, with JSON keys EndTime_Color through
            // EndTime_Visibility. Nothing links it to the StartTime group much further down, and
            // no check compares the two groups or keeps their values in step.
            this.EndTimeColor = endTimeColor;
            this.EndTimeFontFamily = endTimeFontFamily;
            this.EndTimeFontSize = endTimeFontSize;
            this.EndTimeHorizontalAlignment = endTimeHorizontalAlignment;
            // Like every PositionInMm value, this is stored verbatim. An EndTime position equal to
            // another element's position is not detected here.
            this.EndTimePositionInMm = endTimePositionInMm;
            this.EndTimeVerticalAlignment = endTimeVerticalAlignment;
            this.EndTimeVisibility = endTimeVisibility;
            // First of the three CustomText groups, parameters 30 to 36, with JSON keys
            // CustomText1_Color through CustomText1_Visibility. These groups are numbered 1 to 3
            // like the FreiText properties, but nothing in this class pairs a CustomText group
            // with a FreiText value.
            this.CustomText1Color = customText1Color;
            this.CustomText1FontFamily = customText1FontFamily;
            this.CustomText1FontSize = customText1FontSize;
            this.CustomText1HorizontalAlignment = customText1HorizontalAlignment;
            this.CustomText1PositionInMm = customText1PositionInMm;
            this.CustomText1VerticalAlignment = customText1VerticalAlignment;
            this.CustomText1Visibility = customText1Visibility;
            // CustomText2 group, parameters 37 to 43. The digit sits before the underscore in its
            // JSON keys, as in CustomText2_FontSize. Renaming the data member would stop JSON that
            // uses the current key from filling this property.
            this.CustomText2Color = customText2Color;
            this.CustomText2FontFamily = customText2FontFamily;
            this.CustomText2FontSize = customText2FontSize;
            this.CustomText2HorizontalAlignment = customText2HorizontalAlignment;
            this.CustomText2PositionInMm = customText2PositionInMm;
            this.CustomText2VerticalAlignment = customText2VerticalAlignment;
            this.CustomText2Visibility = customText2Visibility;
            // CustomText3 group, parameters 44 to 50, the last numbered custom group. A fourth
            // group would need seven new parameters and properties with data members, plus
            // matching entries in ToString, Equals and GetHashCode.
            this.CustomText3Color = customText3Color;
            this.CustomText3FontFamily = customText3FontFamily;
            this.CustomText3FontSize = customText3FontSize;
            this.CustomText3HorizontalAlignment = customText3HorizontalAlignment;
            this.CustomText3PositionInMm = customText3PositionInMm;
            this.CustomText3VerticalAlignment = customText3VerticalAlignment;
            this.CustomText3Visibility = customText3Visibility;
            // LastName group, parameters 51 to 57, with JSON keys LastName_Color through
            // LastName_Visibility. A caller passing arguments by position reaches it only after
            // all 50 earlier parameters, which is where a shifted argument most easily goes
            // unnoticed.
            this.LastNameColor = lastNameColor;
            this.LastNameFontFamily = lastNameFontFamily;
            this.LastNameFontSize = lastNameFontSize;
            this.LastNameHorizontalAlignment = lastNameHorizontalAlignment;
            this.LastNamePositionInMm = lastNamePositionInMm;
            this.LastNameVerticalAlignment = lastNameVerticalAlignment;
            this.LastNameVisibility = lastNameVisibility;
            // LastName2 group, parameters 58 to 64. It is a full second set of seven values,
            // independent of the LastName group, and its JSON keys start with LastName2_.
            this.LastName2Color = lastName2Color;
            this.LastName2FontFamily = lastName2FontFamily;
            this.LastName2FontSize = lastName2FontSize;
            this.LastName2HorizontalAlignment = lastName2HorizontalAlignment;
            this.LastName2PositionInMm = lastName2PositionInMm;
            this.LastName2VerticalAlignment = lastName2VerticalAlignment;
            this.LastName2Visibility = lastName2Visibility;
            // GuestCount group, parameters 65 to 71, with JSON keys GuestCount_Color through
            // GuestCount_Visibility. Like every other property, its values are strings, and
            // nothing here holds or formats a number for it.
            this.GuestCountColor = guestCountColor;
            this.GuestCountFontFamily = guestCountFontFamily;
            this.GuestCountFontSize = guestCountFontSize;
            this.GuestCountHorizontalAlignment = guestCountHorizontalAlignment;
            this.GuestCountPositionInMm = guestCountPositionInMm;
            this.GuestCountVerticalAlignment = guestCountVerticalAlignment;
            this.GuestCountVisibility = guestCountVisibility;
            // GuestCountInfoText group, parameters 72 to 78, with JSON keys
            // GuestCountInfoText_Color through GuestCountInfoText_Visibility. It is separate from
            // the GuestCount group, so each group's seven values are set, compared and serialised
            // independently.
            this.GuestCountInfoTextColor = guestCountInfoTextColor;
            this.GuestCountInfoTextFontFamily = guestCountInfoTextFontFamily;
            this.GuestCountInfoTextFontSize = guestCountInfoTextFontSize;
            this.GuestCountInfoTextHorizontalAlignment = guestCountInfoTextHorizontalAlignment;
            this.GuestCountInfoTextPositionInMm = guestCountInfoTextPositionInMm;
            this.GuestCountInfoTextVerticalAlignment = guestCountInfoTextVerticalAlignment;
            this.GuestCountInfoTextVisibility = guestCountInfoTextVisibility;
            // Special group, parameters 79 to 85, with JSON keys Special_Color through
            // Special_Visibility. Any of its seven values may stay null, and each null one is then
            // left out of the JSON.
            this.SpecialColor = specialColor;
            this.SpecialFontFamily = specialFontFamily;
            this.SpecialFontSize = specialFontSize;
            this.SpecialHorizontalAlignment = specialHorizontalAlignment;
            this.SpecialPositionInMm = specialPositionInMm;
            this.SpecialVerticalAlignment = specialVerticalAlignment;
            this.SpecialVisibility = specialVisibility;
            // Tables group, parameters 86 to 92, with JSON keys Tables_Color through
            // Tables_Visibility. It holds only its seven styling strings, no collection or count.
            this.TablesColor = tablesColor;
            this.TablesFontFamily = tablesFontFamily;
            this.TablesFontSize = tablesFontSize;
            this.TablesHorizontalAlignment = tablesHorizontalAlignment;
            this.TablesPositionInMm = tablesPositionInMm;
            this.TablesVerticalAlignment = tablesVerticalAlignment;
            this.TablesVisibility = tablesVisibility;
            // StartTime group, parameters 93 to 99. It comes well after EndTime in the parameter
            // list, so positional callers must not assume the two time groups are adjacent.
            this.StartTimeColor = startTimeColor;
            this.StartTimeFontFamily = startTimeFontFamily;
            this.StartTimeFontSize = startTimeFontSize;
            this.StartTimeHorizontalAlignment = startTimeHorizontalAlignment;
            this.StartTimePositionInMm = startTimePositionInMm;
            this.StartTimeVerticalAlignment = startTimeVerticalAlignment;
            this.StartTimeVisibility = startTimeVisibility;
            // FirstName group, parameters 100 to 106. It comes after LastName and LastName2 in the
            // parameter list, and its JSON keys run from FirstName_Color to FirstName_Visibility.
            this.FirstNameColor = firstNameColor;
            this.FirstNameFontFamily = firstNameFontFamily;
            this.FirstNameFontSize = firstNameFontSize;
            this.FirstNameHorizontalAlignment = firstNameHorizontalAlignment;
            this.FirstNamePositionInMm = firstNamePositionInMm;
            this.FirstNameVerticalAlignment = firstNameVerticalAlignment;
            this.FirstNameVisibility = firstNameVisibility;
            // RoomRequest group, parameters 107 to 113, the final group. Its JSON keys run from
            // RoomRequest_Color to RoomRequest_Visibility.
            this.RoomRequestColor = roomRequestColor;
            this.RoomRequestFontFamily = roomRequestFontFamily;
            this.RoomRequestFontSize = roomRequestFontSize;
            this.RoomRequestHorizontalAlignment = roomRequestHorizontalAlignment;
            this.RoomRequestPositionInMm = roomRequestPositionInMm;
            this.RoomRequestVerticalAlignment = roomRequestVerticalAlignment;
            // This is the last of the 113 assignments, and no further initialisation follows. The
            // number of properties assigned here matches the number of ToString lines, Equals
            // clauses and GetHashCode steps, and keeping those four lists matched is what keeps
            // the methods consistent with one another.
            this.RoomRequestVisibility = roomRequestVisibility;
        }
        
        /// <summary>
        /// Gets or Sets FontSize
        /// </summary>
        [DataMember(Name="FontSize", EmitDefaultValue=false)]
        public string FontSize { get; set; }

        /// <summary>
        /// Gets or Sets FreiText1
        /// </summary>
        [DataMember(Name="FreiText1", EmitDefaultValue=false)]
        public string FreiText1 { get; set; }

        /// <summary>
        /// Gets or Sets FreiText2
        /// </summary>
        [DataMember(Name="FreiText2", EmitDefaultValue=false)]
        public string FreiText2 { get; set; }

        /// <summary>
        /// Gets or Sets FreiText3
        /// </summary>
        [DataMember(Name="FreiText3", EmitDefaultValue=false)]
        public string FreiText3 { get; set; }

        /// <summary>
        /// Gets or Sets NumberOfColumns
        /// </summary>
        [DataMember(Name="NumberOfColumns", EmitDefaultValue=false)]
        public string NumberOfColumns { get; set; }

        /// <summary>
        /// Gets or Sets NumberOfRows
        /// </summary>
        [DataMember(Name="NumberOfRows", EmitDefaultValue=false)]
        public string NumberOfRows { get; set; }

        /// <summary>
        /// Gets or Sets PageHeight
        /// </summary>
        [DataMember(Name="PageHeight", EmitDefaultValue=false)]
        public string PageHeight { get; set; }

        /// <summary>
        /// Gets or Sets PageWidth
        /// </summary>
        [DataMember(Name="PageWidth", EmitDefaultValue=false)]
        public string PageWidth { get; set; }

        /// <summary>
        /// Gets or Sets SalutationColor
        /// </summary>
        [DataMember(Name="Salutation_Color", EmitDefaultValue=false)]
        public string SalutationColor { get; set; }

        /// <summary>
        /// Gets or Sets SalutationFontFamily
        /// </summary>
        [DataMember(Name="Salutation_FontFamily", EmitDefaultValue=false)]
        public string SalutationFontFamily { get; set; }

        /// <summary>
        /// Gets or Sets SalutationFontSize
        /// </summary>
        [DataMember(Name="Salutation_FontSize", EmitDefaultValue=false)]
        public string SalutationFontSize { get; set; }

        /// <summary>
        /// Gets or Sets SalutationHorizontalAlignment
        /// </summary>
        [DataMember(Name="Salutation_HorizontalAlignment", EmitDefaultValue=false)]
        public string SalutationHorizontalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets SalutationPositionInMm
        /// </summary>
        [DataMember(Name="Salutation_PositionInMm", EmitDefaultValue=false)]
        public string SalutationPositionInMm { get; set; }

        /// <summary>
        /// Gets or Sets SalutationVerticalAlignment
        /// </summary>
        [DataMember(Name="Salutation_VerticalAlignment", EmitDefaultValue=false)]
        public string SalutationVerticalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets SalutationVisibility
        /// </summary>
        [DataMember(Name="Salutation_Visibility", EmitDefaultValue=false)]
        public string SalutationVisibility { get; set; }

        /// <summary>
        /// Gets or Sets DateColor
        /// </summary>
        [DataMember(Name="Date_Color", EmitDefaultValue=false)]
        public string DateColor { get; set; }

        /// <summary>
        /// Gets or Sets DateFontFamily
        /// </summary>
        [DataMember(Name="Date_FontFamily", EmitDefaultValue=false)]
        public string DateFontFamily { get; set; }

        /// <summary>
        /// Gets or Sets DateFontSize
        /// </summary>
        [DataMember(Name="Date_FontSize", EmitDefaultValue=false)]
        public string DateFontSize { get; set; }

        /// <summary>
        /// Gets or Sets DateHorizontalAlignment
        /// </summary>
        [DataMember(Name="Date_HorizontalAlignment", EmitDefaultValue=false)]
        public string DateHorizontalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets DatePositionInMm
        /// </summary>
        [DataMember(Name="Date_PositionInMm", EmitDefaultValue=false)]
        public string DatePositionInMm { get; set; }

        /// <summary>
        /// Gets or Sets DateVerticalAlignment
        /// </summary>
        [DataMember(Name="Date_VerticalAlignment", EmitDefaultValue=false)]
        public string DateVerticalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets DateVisibility
        /// </summary>
        [DataMember(Name="Date_Visibility", EmitDefaultValue=false)]
        public string DateVisibility { get; set; }

        /// <summary>
        /// Gets or Sets EndTimeColor
        /// </summary>
        [DataMember(Name="EndTime_Color", EmitDefaultValue=false)]
        public string EndTimeColor { get; set; }

        /// <summary>
        /// Gets or Sets EndTimeFontFamily
        /// </summary>
        [DataMember(Name="EndTime_FontFamily", EmitDefaultValue=false)]
        public string EndTimeFontFamily { get; set; }

        /// <summary>
        /// Gets or Sets EndTimeFontSize
        /// </summary>
        [DataMember(Name="EndTime_FontSize", EmitDefaultValue=false)]
        public string EndTimeFontSize { get; set; }

        /// <summary>
        /// Gets or Sets EndTimeHorizontalAlignment
        /// </summary>
        [DataMember(Name="EndTime_HorizontalAlignment", EmitDefaultValue=false)]
        public string EndTimeHorizontalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets EndTimePositionInMm
        /// </summary>
        [DataMember(Name="EndTime_PositionInMm", EmitDefaultValue=false)]
        public string EndTimePositionInMm { get; set; }

        /// <summary>
        /// Gets or Sets EndTimeVerticalAlignment
        /// </summary>
        [DataMember(Name="EndTime_VerticalAlignment", EmitDefaultValue=false)]
        public string EndTimeVerticalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets EndTimeVisibility
        /// </summary>
        [DataMember(Name="EndTime_Visibility", EmitDefaultValue=false)]
        public string EndTimeVisibility { get; set; }

        /// <summary>
        /// Gets or Sets CustomText1Color
        /// </summary>
        [DataMember(Name="CustomText1_Color", EmitDefaultValue=false)]
        public string CustomText1Color { get; set; }

        /// <summary>
        /// Gets or Sets CustomText1FontFamily
        /// </summary>
        [DataMember(Name="CustomText1_FontFamily", EmitDefaultValue=false)]
        public string CustomText1FontFamily { get; set; }

        /// <summary>
        /// Gets or Sets CustomText1FontSize
        /// </summary>
        [DataMember(Name="CustomText1_FontSize", EmitDefaultValue=false)]
        public string CustomText1FontSize { get; set; }

        /// <summary>
        /// Gets or Sets CustomText1HorizontalAlignment
        /// </summary>
        [DataMember(Name="CustomText1_HorizontalAlignment", EmitDefaultValue=false)]
        public string CustomText1HorizontalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets CustomText1PositionInMm
        /// </summary>
        [DataMember(Name="CustomText1_PositionInMm", EmitDefaultValue=false)]
        public string CustomText1PositionInMm { get; set; }

        /// <summary>
        /// Gets or Sets CustomText1VerticalAlignment
        /// </summary>
        [DataMember(Name="CustomText1_VerticalAlignment", EmitDefaultValue=false)]
        public string CustomText1VerticalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets CustomText1Visibility
        /// </summary>
        [DataMember(Name="CustomText1_Visibility", EmitDefaultValue=false)]
        public string CustomText1Visibility { get; set; }

        /// <summary>
        /// Gets or Sets CustomText2Color
        /// </summary>
        [DataMember(Name="CustomText2_Color", EmitDefaultValue=false)]
        public string CustomText2Color { get; set; }

        /// <summary>
        /// Gets or Sets CustomText2FontFamily
        /// </summary>
        [DataMember(Name="CustomText2_FontFamily", EmitDefaultValue=false)]
        public string CustomText2FontFamily { get; set; }

        /// <summary>
        /// Gets or Sets CustomText2FontSize
        /// </summary>
        [DataMember(Name="CustomText2_FontSize", EmitDefaultValue=false)]
        public string CustomText2FontSize { get; set; }

        /// <summary>
        /// Gets or Sets CustomText2HorizontalAlignment
        /// </summary>
        [DataMember(Name="CustomText2_HorizontalAlignment", EmitDefaultValue=false)]
        public string CustomText2HorizontalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets CustomText2PositionInMm
        /// </summary>
        [DataMember(Name="CustomText2_PositionInMm", EmitDefaultValue=false)]
        public string CustomText2PositionInMm { get; set; }

        /// <summary>
        /// Gets or Sets CustomText2VerticalAlignment
        /// </summary>
        [DataMember(Name="CustomText2_VerticalAlignment", EmitDefaultValue=false)]
        public string CustomText2VerticalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets CustomText2Visibility
        /// </summary>
        [DataMember(Name="CustomText2_Visibility", EmitDefaultValue=false)]
        public string CustomText2Visibility { get; set; }

        /// <summary>
        /// Gets or Sets CustomText3Color
        /// </summary>
        [DataMember(Name="CustomText3_Color", EmitDefaultValue=false)]
        public string CustomText3Color { get; set; }

        /// <summary>
        /// Gets or Sets CustomText3FontFamily
        /// </summary>
        [DataMember(Name="CustomText3_FontFamily", EmitDefaultValue=false)]
        public string CustomText3FontFamily { get; set; }

        /// <summary>
        /// Gets or Sets CustomText3FontSize
        /// </summary>
        [DataMember(Name="CustomText3_FontSize", EmitDefaultValue=false)]
        public string CustomText3FontSize { get; set; }

        /// <summary>
        /// Gets or Sets CustomText3HorizontalAlignment
        /// </summary>
        [DataMember(Name="CustomText3_HorizontalAlignment", EmitDefaultValue=false)]
        public string CustomText3HorizontalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets CustomText3PositionInMm
        /// </summary>
        [DataMember(Name="CustomText3_PositionInMm", EmitDefaultValue=false)]
        public string CustomText3PositionInMm { get; set; }

        /// <summary>
        /// Gets or Sets CustomText3VerticalAlignment
        /// </summary>
        [DataMember(Name="CustomText3_VerticalAlignment", EmitDefaultValue=false)]
        public string CustomText3VerticalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets CustomText3Visibility
        /// </summary>
        [DataMember(Name="CustomText3_Visibility", EmitDefaultValue=false)]
        public string CustomText3Visibility { get; set; }

        /// <summary>
        /// Gets or Sets LastNameColor
        /// </summary>
        [DataMember(Name="LastName_Color", EmitDefaultValue=false)]
        public string LastNameColor { get; set; }

        /// <summary>
        /// Gets or Sets LastNameFontFamily
        /// </summary>
        [DataMember(Name="LastName_FontFamily", EmitDefaultValue=false)]
        public string LastNameFontFamily { get; set; }

        /// <summary>
        /// Gets or Sets LastNameFontSize
        /// </summary>
        [DataMember(Name="LastName_FontSize", EmitDefaultValue=false)]
        public string LastNameFontSize { get; set; }

        /// <summary>
        /// Gets or Sets LastNameHorizontalAlignment
        /// </summary>
        [DataMember(Name="LastName_HorizontalAlignment", EmitDefaultValue=false)]
        public string LastNameHorizontalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets LastNamePositionInMm
        /// </summary>
        [DataMember(Name="LastName_PositionInMm", EmitDefaultValue=false)]
        public string LastNamePositionInMm { get; set; }

        /// <summary>
        /// Gets or Sets LastNameVerticalAlignment
        /// </summary>
        [DataMember(Name="LastName_VerticalAlignment", EmitDefaultValue=false)]
        public string LastNameVerticalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets LastNameVisibility
        /// </summary>
        [DataMember(Name="LastName_Visibility", EmitDefaultValue=false)]
        public string LastNameVisibility { get; set; }

        /// <summary>
        /// Gets or Sets LastName2Color
        /// </summary>
        [DataMember(Name="LastName2_Color", EmitDefaultValue=false)]
        public string LastName2Color { get; set; }

        /// <summary>
        /// Gets or Sets LastName2FontFamily
        /// </summary>
        [DataMember(Name="LastName2_FontFamily", EmitDefaultValue=false)]
        public string LastName2FontFamily { get; set; }

        /// <summary>
        /// Gets or Sets LastName2FontSize
        /// </summary>
        [DataMember(Name="LastName2_FontSize", EmitDefaultValue=false)]
        public string LastName2FontSize { get; set; }

        /// <summary>
        /// Gets or Sets LastName2HorizontalAlignment
        /// </summary>
        [DataMember(Name="LastName2_HorizontalAlignment", EmitDefaultValue=false)]
        public string LastName2HorizontalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets LastName2PositionInMm
        /// </summary>
        [DataMember(Name="LastName2_PositionInMm", EmitDefaultValue=false)]
        public string LastName2PositionInMm { get; set; }

        /// <summary>
        /// Gets or Sets LastName2VerticalAlignment
        /// </summary>
        [DataMember(Name="LastName2_VerticalAlignment", EmitDefaultValue=false)]
        public string LastName2VerticalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets LastName2Visibility
        /// </summary>
        [DataMember(Name="LastName2_Visibility", EmitDefaultValue=false)]
        public string LastName2Visibility { get; set; }

        /// <summary>
        /// Gets or Sets GuestCountColor
        /// </summary>
        [DataMember(Name="GuestCount_Color", EmitDefaultValue=false)]
        public string GuestCountColor { get; set; }

        /// <summary>
        /// Gets or Sets GuestCountFontFamily
        /// </summary>
        [DataMember(Name="GuestCount_FontFamily", EmitDefaultValue=false)]
        public string GuestCountFontFamily { get; set; }

        /// <summary>
        /// Gets or Sets GuestCountFontSize
        /// </summary>
        [DataMember(Name="GuestCount_FontSize", EmitDefaultValue=false)]
        public string GuestCountFontSize { get; set; }

        /// <summary>
        /// Gets or Sets GuestCountHorizontalAlignment
        /// </summary>
        [DataMember(Name="GuestCount_HorizontalAlignment", EmitDefaultValue=false)]
        public string GuestCountHorizontalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets GuestCountPositionInMm
        /// </summary>
        [DataMember(Name="GuestCount_PositionInMm", EmitDefaultValue=false)]
        public string GuestCountPositionInMm { get; set; }

        /// <summary>
        /// Gets or Sets GuestCountVerticalAlignment
        /// </summary>
        [DataMember(Name="GuestCount_VerticalAlignment", EmitDefaultValue=false)]
        public string GuestCountVerticalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets GuestCountVisibility
        /// </summary>
        [DataMember(Name="GuestCount_Visibility", EmitDefaultValue=false)]
        public string GuestCountVisibility { get; set; }

        /// <summary>
        /// Gets or Sets GuestCountInfoTextColor
        /// </summary>
        [DataMember(Name="GuestCountInfoText_Color", EmitDefaultValue=false)]
        public string GuestCountInfoTextColor { get; set; }

        /// <summary>
        /// Gets or Sets GuestCountInfoTextFontFamily
        /// </summary>
        [DataMember(Name="GuestCountInfoText_FontFamily", EmitDefaultValue=false)]
        public string GuestCountInfoTextFontFamily { get; set; }

        /// <summary>
        /// Gets or Sets GuestCountInfoTextFontSize
        /// </summary>
        [DataMember(Name="GuestCountInfoText_FontSize", EmitDefaultValue=false)]
        public string GuestCountInfoTextFontSize { get; set; }

        /// <summary>
        /// Gets or Sets GuestCountInfoTextHorizontalAlignment
        /// </summary>
        [DataMember(Name="GuestCountInfoText_HorizontalAlignment", EmitDefaultValue=false)]
        public string GuestCountInfoTextHorizontalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets GuestCountInfoTextPositionInMm
        /// </summary>
        [DataMember(Name="GuestCountInfoText_PositionInMm", EmitDefaultValue=false)]
        public string GuestCountInfoTextPositionInMm { get; set; }

        /// <summary>
        /// Gets or Sets GuestCountInfoTextVerticalAlignment
        /// </summary>
        [DataMember(Name="GuestCountInfoText_VerticalAlignment", EmitDefaultValue=false)]
        public string GuestCountInfoTextVerticalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets GuestCountInfoTextVisibility
        /// </summary>
        [DataMember(Name="GuestCountInfoText_Visibility", EmitDefaultValue=false)]
        public string GuestCountInfoTextVisibility { get; set; }

        /// <summary>
        /// Gets or Sets SpecialColor
        /// </summary>
        [DataMember(Name="Special_Color", EmitDefaultValue=false)]
        public string SpecialColor { get; set; }

        /// <summary>
        /// Gets or Sets SpecialFontFamily
        /// </summary>
        [DataMember(Name="Special_FontFamily", EmitDefaultValue=false)]
        public string SpecialFontFamily { get; set; }

        /// <summary>
        /// Gets or Sets SpecialFontSize
        /// </summary>
        [DataMember(Name="Special_FontSize", EmitDefaultValue=false)]
        public string SpecialFontSize { get; set; }

        /// <summary>
        /// Gets or Sets SpecialHorizontalAlignment
        /// </summary>
        [DataMember(Name="Special_HorizontalAlignment", EmitDefaultValue=false)]
        public string SpecialHorizontalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets SpecialPositionInMm
        /// </summary>
        [DataMember(Name="Special_PositionInMm", EmitDefaultValue=false)]
        public string SpecialPositionInMm { get; set; }

        /// <summary>
        /// Gets or Sets SpecialVerticalAlignment
        /// </summary>
        [DataMember(Name="Special_VerticalAlignment", EmitDefaultValue=false)]
        public string SpecialVerticalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets SpecialVisibility
        /// </summary>
        [DataMember(Name="Special_Visibility", EmitDefaultValue=false)]
        public string SpecialVisibility { get; set; }

        /// <summary>
        /// Gets or Sets TablesColor
        /// </summary>
        [DataMember(Name="Tables_Color", EmitDefaultValue=false)]
        public string TablesColor { get; set; }

        /// <summary>
        /// Gets or Sets TablesFontFamily
        /// </summary>
        [DataMember(Name="Tables_FontFamily", EmitDefaultValue=false)]
        public string TablesFontFamily { get; set; }

        /// <summary>
        /// Gets or Sets TablesFontSize
        /// </summary>
        [DataMember(Name="Tables_FontSize", EmitDefaultValue=false)]
        public string TablesFontSize { get; set; }

        /// <summary>
        /// Gets or Sets TablesHorizontalAlignment
        /// </summary>
        [DataMember(Name="Tables_HorizontalAlignment", EmitDefaultValue=false)]
        public string TablesHorizontalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets TablesPositionInMm
        /// </summary>
        [DataMember(Name="Tables_PositionInMm", EmitDefaultValue=false)]
        public string TablesPositionInMm { get; set; }

        /// <summary>
        /// Gets or Sets TablesVerticalAlignment
        /// </summary>
        [DataMember(Name="Tables_VerticalAlignment", EmitDefaultValue=false)]
        public string TablesVerticalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets TablesVisibility
        /// </summary>
        [DataMember(Name="Tables_Visibility", EmitDefaultValue=false)]
        public string TablesVisibility { get; set; }

        /// <summary>
        /// Gets or Sets StartTimeColor
        /// </summary>
        [DataMember(Name="StartTime_Color", EmitDefaultValue=false)]
        public string StartTimeColor { get; set; }

        /// <summary>
        /// Gets or Sets StartTimeFontFamily
        /// </summary>
        [DataMember(Name="StartTime_FontFamily", EmitDefaultValue=false)]
        public string StartTimeFontFamily { get; set; }

        /// <summary>
        /// Gets or Sets StartTimeFontSize
        /// </summary>
        [DataMember(Name="StartTime_FontSize", EmitDefaultValue=false)]
        public string StartTimeFontSize { get; set; }

        /// <summary>
        /// Gets or Sets StartTimeHorizontalAlignment
        /// </summary>
        [DataMember(Name="StartTime_HorizontalAlignment", EmitDefaultValue=false)]
        public string StartTimeHorizontalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets StartTimePositionInMm
        /// </summary>
        [DataMember(Name="StartTime_PositionInMm", EmitDefaultValue=false)]
        public string StartTimePositionInMm { get; set; }

        /// <summary>
        /// Gets or Sets StartTimeVerticalAlignment
        /// </summary>
        [DataMember(Name="StartTime_VerticalAlignment", EmitDefaultValue=false)]
        public string StartTimeVerticalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets StartTimeVisibility
        /// </summary>
        [DataMember(Name="StartTime_Visibility", EmitDefaultValue=false)]
        public string StartTimeVisibility { get; set; }

        /// <summary>
        /// Gets or Sets FirstNameColor
        /// </summary>
        [DataMember(Name="FirstName_Color", EmitDefaultValue=false)]
        public string FirstNameColor { get; set; }

        /// <summary>
        /// Gets or Sets FirstNameFontFamily
        /// </summary>
        [DataMember(Name="FirstName_FontFamily", EmitDefaultValue=false)]
        public string FirstNameFontFamily { get; set; }

        /// <summary>
        /// Gets or Sets FirstNameFontSize
        /// </summary>
        [DataMember(Name="FirstName_FontSize", EmitDefaultValue=false)]
        public string FirstNameFontSize { get; set; }

        /// <summary>
        /// Gets or Sets FirstNameHorizontalAlignment
        /// </summary>
        [DataMember(Name="FirstName_HorizontalAlignment", EmitDefaultValue=false)]
        public string FirstNameHorizontalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets FirstNamePositionInMm
        /// </summary>
        [DataMember(Name="FirstName_PositionInMm", EmitDefaultValue=false)]
        public string FirstNamePositionInMm { get; set; }

        /// <summary>
        /// Gets or Sets FirstNameVerticalAlignment
        /// </summary>
        [DataMember(Name="FirstName_VerticalAlignment", EmitDefaultValue=false)]
        public string FirstNameVerticalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets FirstNameVisibility
        /// </summary>
        [DataMember(Name="FirstName_Visibility", EmitDefaultValue=false)]
        public string FirstNameVisibility { get; set; }

        /// <summary>
        /// Gets or Sets RoomRequestColor
        /// </summary>
        [DataMember(Name="RoomRequest_Color", EmitDefaultValue=false)]
        public string RoomRequestColor { get; set; }

        /// <summary>
        /// Gets or Sets RoomRequestFontFamily
        /// </summary>
        [DataMember(Name="RoomRequest_FontFamily", EmitDefaultValue=false)]
        public string RoomRequestFontFamily { get; set; }

        /// <summary>
        /// Gets or Sets RoomRequestFontSize
        /// </summary>
        [DataMember(Name="RoomRequest_FontSize", EmitDefaultValue=false)]
        public string RoomRequestFontSize { get; set; }

        /// <summary>
        /// Gets or Sets RoomRequestHorizontalAlignment
        /// </summary>
        [DataMember(Name="RoomRequest_HorizontalAlignment", EmitDefaultValue=false)]
        public string RoomRequestHorizontalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets RoomRequestPositionInMm
        /// </summary>
        [DataMember(Name="RoomRequest_PositionInMm", EmitDefaultValue=false)]
        public string RoomRequestPositionInMm { get; set; }

        /// <summary>
        /// Gets or Sets RoomRequestVerticalAlignment
        /// </summary>
        [DataMember(Name="RoomRequest_VerticalAlignment", EmitDefaultValue=false)]
        public string RoomRequestVerticalAlignment { get; set; }

        /// <summary>
        /// Gets or Sets RoomRequestVisibility
        /// </summary>
        [DataMember(Name="RoomRequest_Visibility", EmitDefaultValue=false)]
        public string RoomRequestVisibility { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds the text dump in one local StringBuilder and turns it into a string once, at
            // the end. This avoids creating an intermediate string for each of the 113 property
            // lines.
            var sb = new StringBuilder();
            // The header names the class and opens a brace. The matching closing brace is appended
            // only after the last property, so the result always has 115 lines: the header, one
            // line per property and the closing brace.
            sb.Append("class ResPlaceCardPrintSettings {\n");
            // Each line is two spaces, the C# property name, a colon and a space, then the raw
            // value. A null value appends nothing, so FontSize = null prints "  FontSize: "
            // followed by the newline, and that looks the same as an empty string.
            sb.Append("  FontSize: ").Append(FontSize).Append("\n");
            // Values are appended without quotes or escaping. A value containing a newline splits
            // its entry across several lines and breaks the one-property-per-line layout of the
            // dump.
            sb.Append("  FreiText1: ").Append(FreiText1).Append("\n");
            sb.Append("  FreiText2: ").Append(FreiText2).Append("\n");
            sb.Append("  FreiText3: ").Append(FreiText3).Append("\n");
            // Grid values print exactly as stored, so NumberOfColumns = "4" gives the line "
            // NumberOfColumns: 4". No number formatting or culture applies, because the value is
            // already text.
            sb.Append("  NumberOfColumns: ").Append(NumberOfColumns).Append("\n");
            sb.Append("  NumberOfRows: ").Append(NumberOfRows).Append("\n");
            // The page size lines follow the grid lines, matching the constructor's order rather
            // than alphabetical order, so the dump and the constructor signature can be read side
            // by side.
            sb.Append("  PageHeight: ").Append(PageHeight).Append("\n");
            sb.Append("  PageWidth: ").Append(PageWidth).Append("\n");
            // From here on, the labels are the C# names, such as SalutationColor, not the JSON
            // keys such as Salutation_Color that ToJson writes. Searching for one name will not
            // find the same setting in the other output.
            sb.Append("  SalutationColor: ").Append(SalutationColor).Append("\n");
            sb.Append("  SalutationFontFamily: ").Append(SalutationFontFamily).Append("\n");
            sb.Append("  SalutationFontSize: ").Append(SalutationFontSize).Append("\n");
            sb.Append("  SalutationHorizontalAlignment: ").Append(SalutationHorizontalAlignment).Append("\n");
            sb.Append("  SalutationPositionInMm: ").Append(SalutationPositionInMm).Append("\n");
            sb.Append("  SalutationVerticalAlignment: ").Append(SalutationVerticalAlignment).Append("\n");
            sb.Append("  SalutationVisibility: ").Append(SalutationVisibility).Append("\n");
            // The Date group prints in the order Color, FontFamily, FontSize, HorizontalAlignment,
            // PositionInMm, VerticalAlignment, Visibility, the same order in which the constructor
            // assigns it.
            sb.Append("  DateColor: ").Append(DateColor).Append("\n");
            sb.Append("  DateFontFamily: ").Append(DateFontFamily).Append("\n");
            sb.Append("  DateFontSize: ").Append(DateFontSize).Append("\n");
            sb.Append("  DateHorizontalAlignment: ").Append(DateHorizontalAlignment).Append("\n");
            sb.Append("  DatePositionInMm: ").Append(DatePositionInMm).Append("\n");
            sb.Append("  DateVerticalAlignment: ").Append(DateVerticalAlignment).Append("\n");
            sb.Append("  DateVisibility: ").Append(DateVisibility).Append("\n");
            // Every group contributes exactly seven lines. An element's attributes therefore sit
            // together in the dump, and a missing attribute shows up as a label with nothing after
            // the colon rather than as a missing line.
            sb.Append("  EndTimeColor: ").Append(EndTimeColor).Append("\n");
            sb.Append("  EndTimeFontFamily: ").Append(EndTimeFontFamily).Append("\n");
            sb.Append("  EndTimeFontSize: ").Append(EndTimeFontSize).Append("\n");
            sb.Append("  EndTimeHorizontalAlignment: ").Append(EndTimeHorizontalAlignment).Append("\n");
            sb.Append("  EndTimePositionInMm: ").Append(EndTimePositionInMm).Append("\n");
            sb.Append("  EndTimeVerticalAlignment: ").Append(EndTimeVerticalAlignment).Append("\n");
            sb.Append("  EndTimeVisibility: ").Append(EndTimeVisibility).Append("\n");
            // The three CustomText groups print back to back, 21 lines in all. Each label keeps
            // its digit, as in CustomText1Color, so the groups can be told apart.
            sb.Append("  CustomText1Color: ").Append(CustomText1Color).Append("\n");
            sb.Append("  CustomText1FontFamily: ").Append(CustomText1FontFamily).Append("\n");
            sb.Append("  CustomText1FontSize: ").Append(CustomText1FontSize).Append("\n");
            sb.Append("  CustomText1HorizontalAlignment: ").Append(CustomText1HorizontalAlignment).Append("\n");
            sb.Append("  CustomText1PositionInMm: ").Append(CustomText1PositionInMm).Append("\n");
            sb.Append("  CustomText1VerticalAlignment: ").Append(CustomText1VerticalAlignment).Append("\n");
            sb.Append("  CustomText1Visibility: ").Append(CustomText1Visibility).Append("\n");
            sb.Append("  CustomText2Color: ").Append(CustomText2Color).Append("\n");
            sb.Append("  CustomText2FontFamily: ").Append(CustomText2FontFamily).Append("\n");
            sb.Append("  CustomText2FontSize: ").Append(CustomText2FontSize).Append("\n");
            sb.Append("  CustomText2HorizontalAlignment: ").Append(CustomText2HorizontalAlignment).Append("\n");
            sb.Append("  CustomText2PositionInMm: ").Append(CustomText2PositionInMm).Append("\n");
            sb.Append("  CustomText2VerticalAlignment: ").Append(CustomText2VerticalAlignment).Append("\n");
            sb.Append("  CustomText2Visibility: ").Append(CustomText2Visibility).Append("\n");
            sb.Append("  CustomText3Color: ").Append(CustomText3Color).Append("\n");
            sb.Append("  CustomText3FontFamily: ").Append(CustomText3FontFamily).Append("\n");
            sb.Append("  CustomText3FontSize: ").Append(CustomText3FontSize).Append("\n");
            sb.Append("  CustomText3HorizontalAlignment: ").Append(CustomText3HorizontalAlignment).Append("\n");
            sb.Append("  CustomText3PositionInMm: ").Append(CustomText3PositionInMm).Append("\n");
            sb.Append("  CustomText3VerticalAlignment: ").Append(CustomText3VerticalAlignment).Append("\n");
            sb.Append("  CustomText3Visibility: ").Append(CustomText3Visibility).Append("\n");
            // The LastName lines come right after the CustomText groups, following declaration
            // order, so the dump is not grouped by any other ordering.
            sb.Append("  LastNameColor: ").Append(LastNameColor).Append("\n");
            sb.Append("  LastNameFontFamily: ").Append(LastNameFontFamily).Append("\n");
            sb.Append("  LastNameFontSize: ").Append(LastNameFontSize).Append("\n");
            sb.Append("  LastNameHorizontalAlignment: ").Append(LastNameHorizontalAlignment).Append("\n");
            sb.Append("  LastNamePositionInMm: ").Append(LastNamePositionInMm).Append("\n");
            sb.Append("  LastNameVerticalAlignment: ").Append(LastNameVerticalAlignment).Append("\n");
            sb.Append("  LastNameVisibility: ").Append(LastNameVisibility).Append("\n");
            // LastName2 labels differ from LastName labels only by the digit 2. Someone reading
            // the dump must check that digit to tell which group a value belongs to.
            sb.Append("  LastName2Color: ").Append(LastName2Color).Append("\n");
            sb.Append("  LastName2FontFamily: ").Append(LastName2FontFamily).Append("\n");
            sb.Append("  LastName2FontSize: ").Append(LastName2FontSize).Append("\n");
            sb.Append("  LastName2HorizontalAlignment: ").Append(LastName2HorizontalAlignment).Append("\n");
            sb.Append("  LastName2PositionInMm: ").Append(LastName2PositionInMm).Append("\n");
            sb.Append("  LastName2VerticalAlignment: ").Append(LastName2VerticalAlignment).Append("\n");
            sb.Append("  LastName2Visibility: ").Append(LastName2Visibility).Append("\n");
            // The GuestCount lines are followed directly by the seven GuestCountInfoText lines,
            // whose labels share the GuestCount prefix.
            sb.Append("  GuestCountColor: ").Append(GuestCountColor).Append("\n");
            sb.Append("  GuestCountFontFamily: ").Append(GuestCountFontFamily).Append("\n");
            sb.Append("  GuestCountFontSize: ").Append(GuestCountFontSize).Append("\n");
            sb.Append("  GuestCountHorizontalAlignment: ").Append(GuestCountHorizontalAlignment).Append("\n");
            sb.Append("  GuestCountPositionInMm: ").Append(GuestCountPositionInMm).Append("\n");
            sb.Append("  GuestCountVerticalAlignment: ").Append(GuestCountVerticalAlignment).Append("\n");
            sb.Append("  GuestCountVisibility: ").Append(GuestCountVisibility).Append("\n");
            sb.Append("  GuestCountInfoTextColor: ").Append(GuestCountInfoTextColor).Append("\n");
            sb.Append("  GuestCountInfoTextFontFamily: ").Append(GuestCountInfoTextFontFamily).Append("\n");
            sb.Append("  GuestCountInfoTextFontSize: ").Append(GuestCountInfoTextFontSize).Append("\n");
            sb.Append("  GuestCountInfoTextHorizontalAlignment: ").Append(GuestCountInfoTextHorizontalAlignment).Append("\n");
            sb.Append("  GuestCountInfoTextPositionInMm: ").Append(GuestCountInfoTextPositionInMm).Append("\n");
            sb.Append("  GuestCountInfoTextVerticalAlignment: ").Append(GuestCountInfoTextVerticalAlignment).Append("\n");
            sb.Append("  GuestCountInfoTextVisibility: ").Append(GuestCountInfoTextVisibility).Append("\n");
            // A null value still produces its label, so the dump always lists all 113 names
            // whether or not they are set. This differs from ToJson, which leaves null properties
            // out.
            sb.Append("  SpecialColor: ").Append(SpecialColor).Append("\n");
            sb.Append("  SpecialFontFamily: ").Append(SpecialFontFamily).Append("\n");
            sb.Append("  SpecialFontSize: ").Append(SpecialFontSize).Append("\n");
            sb.Append("  SpecialHorizontalAlignment: ").Append(SpecialHorizontalAlignment).Append("\n");
            sb.Append("  SpecialPositionInMm: ").Append(SpecialPositionInMm).Append("\n");
            sb.Append("  SpecialVerticalAlignment: ").Append(SpecialVerticalAlignment).Append("\n");
            sb.Append("  SpecialVisibility: ").Append(SpecialVisibility).Append("\n");
            // The Tables group uses the same label-colon-value pattern, with no padding, so values
            // do not line up in a column when labels have different lengths.
            sb.Append("  TablesColor: ").Append(TablesColor).Append("\n");
            sb.Append("  TablesFontFamily: ").Append(TablesFontFamily).Append("\n");
            sb.Append("  TablesFontSize: ").Append(TablesFontSize).Append("\n");
            sb.Append("  TablesHorizontalAlignment: ").Append(TablesHorizontalAlignment).Append("\n");
            sb.Append("  TablesPositionInMm: ").Append(TablesPositionInMm).Append("\n");
            sb.Append("  TablesVerticalAlignment: ").Append(TablesVerticalAlignment).Append("\n");
            sb.Append("  TablesVisibility: ").Append(TablesVisibility).Append("\n");
            // StartTime prints after Tables, so StartTime and EndTime appear far apart in the
            // dump, as they do in the constructor.
            sb.Append("  StartTimeColor: ").Append(StartTimeColor).Append("\n");
            sb.Append("  StartTimeFontFamily: ").Append(StartTimeFontFamily).Append("\n");
            sb.Append("  StartTimeFontSize: ").Append(StartTimeFontSize).Append("\n");
            sb.Append("  StartTimeHorizontalAlignment: ").Append(StartTimeHorizontalAlignment).Append("\n");
            sb.Append("  StartTimePositionInMm: ").Append(StartTimePositionInMm).Append("\n");
            sb.Append("  StartTimeVerticalAlignment: ").Append(StartTimeVerticalAlignment).Append("\n");
            sb.Append("  StartTimeVisibility: ").Append(StartTimeVisibility).Append("\n");
            // The FirstName group prints here, after every other name-related group, because the
            // dump strictly follows declaration order.
            sb.Append("  FirstNameColor: ").Append(FirstNameColor).Append("\n");
            sb.Append("  FirstNameFontFamily: ").Append(FirstNameFontFamily).Append("\n");
            sb.Append("  FirstNameFontSize: ").Append(FirstNameFontSize).Append("\n");
            sb.Append("  FirstNameHorizontalAlignment: ").Append(FirstNameHorizontalAlignment).Append("\n");
            sb.Append("  FirstNamePositionInMm: ").Append(FirstNamePositionInMm).Append("\n");
            sb.Append("  FirstNameVerticalAlignment: ").Append(FirstNameVerticalAlignment).Append("\n");
            sb.Append("  FirstNameVisibility: ").Append(FirstNameVisibility).Append("\n");
            // The RoomRequest lines close the property list. A property added later needs its own
            // line here, or it will be silently missing from the dump while still appearing in
            // JSON.
            sb.Append("  RoomRequestColor: ").Append(RoomRequestColor).Append("\n");
            sb.Append("  RoomRequestFontFamily: ").Append(RoomRequestFontFamily).Append("\n");
            sb.Append("  RoomRequestFontSize: ").Append(RoomRequestFontSize).Append("\n");
            sb.Append("  RoomRequestHorizontalAlignment: ").Append(RoomRequestHorizontalAlignment).Append("\n");
            sb.Append("  RoomRequestPositionInMm: ").Append(RoomRequestPositionInMm).Append("\n");
            sb.Append("  RoomRequestVerticalAlignment: ").Append(RoomRequestVerticalAlignment).Append("\n");
            sb.Append("  RoomRequestVisibility: ").Append(RoomRequestVisibility).Append("\n");
            // The closing brace is followed by a newline, so the returned string ends with a line
            // break. Dumps joined one after another each start on their own line.
            sb.Append("}\n");
            // The builder is local to this call, so every call produces a fresh dump from the
            // current property values, and nothing is cached between calls.
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Serialises the object with Json.NET under JsonConvert's default settings, with
            // indentation. Because the class is a DataContract, only DataMember properties are
            // written, each under its Name, so SalutationColor appears as "Salutation_Color".
            // EmitDefaultValue=false omits nulls, so an object built with only fontSize: "12"
            // produces just the "FontSize" key. The method is virtual, so a subclass can change
            // the output.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Routes any object through an as-cast to the typed overload. Null, and any object
            // that is not a ResPlaceCardPrintSettings or a subclass of it, becomes null, which the
            // typed Equals turns into false. A string holding this object's JSON is therefore
            // never equal to it.
            return this.Equals(input as ResPlaceCardPrintSettings);
        }

        /// <summary>
        /// Returns true if ResPlaceCardPrintSettings instances are equal
        /// </summary>
        /// <param name="input">Instance of ResPlaceCardPrintSettings to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ResPlaceCardPrintSettings input)
        {
            // A null argument is never equal. This also covers a failed as-cast in the object
            // overload. Without this guard, the first property access on input would throw
            // NullReferenceException.
            if (input == null)
                return false;

            // There is one clause per property, joined by && in constructor order, so evaluation
            // stops at the first property that differs. A clause holds when both values are null
            // or both hold the same characters, because string == compares ordinally and
            // case-sensitively. "Arial" versus "arial", or "12" versus "12.0", makes the objects
            // unequal, and an empty string is not equal to null. The two objects need not be the
            // same instance.
            return 
                (
                    this.FontSize == input.FontSize ||
                    (this.FontSize != null &&
                     this.FontSize.Equals(input.FontSize))
                ) && 
                (
                    this.FreiText1 == input.FreiText1 ||
                    (this.FreiText1 != null &&
                     this.FreiText1.Equals(input.FreiText1))
                ) && 
                (
                    this.FreiText2 == input.FreiText2 ||
                    (this.FreiText2 != null &&
                     this.FreiText2.Equals(input.FreiText2))
                ) && 
                (
                    this.FreiText3 == input.FreiText3 ||
                    (this.FreiText3 != null &&
                     this.FreiText3.Equals(input.FreiText3))
                ) && 
                (
                    this.NumberOfColumns == input.NumberOfColumns ||
                    (this.NumberOfColumns != null &&
                     this.NumberOfColumns.Equals(input.NumberOfColumns))
                ) && 
                (
                    this.NumberOfRows == input.NumberOfRows ||
                    (this.NumberOfRows != null &&
                     this.NumberOfRows.Equals(input.NumberOfRows))
                ) && 
                (
                    this.PageHeight == input.PageHeight ||
                    (this.PageHeight != null &&
                     this.PageHeight.Equals(input.PageHeight))
                ) && 
                (
                    this.PageWidth == input.PageWidth ||
                    (this.PageWidth != null &&
                     this.PageWidth.Equals(input.PageWidth))
                ) && 
                (
                    this.SalutationColor == input.SalutationColor ||
                    (this.SalutationColor != null &&
                     this.SalutationColor.Equals(input.SalutationColor))
                ) && 
                (
                    this.SalutationFontFamily == input.SalutationFontFamily ||
                    (this.SalutationFontFamily != null &&
                     this.SalutationFontFamily.Equals(input.SalutationFontFamily))
                ) && 
                (
                    this.SalutationFontSize == input.SalutationFontSize ||
                    (this.SalutationFontSize != null &&
                     this.SalutationFontSize.Equals(input.SalutationFontSize))
                ) && 
                (
                    this.SalutationHorizontalAlignment == input.SalutationHorizontalAlignment ||
                    (this.SalutationHorizontalAlignment != null &&
                     this.SalutationHorizontalAlignment.Equals(input.SalutationHorizontalAlignment))
                ) && 
                (
                    this.SalutationPositionInMm == input.SalutationPositionInMm ||
                    (this.SalutationPositionInMm != null &&
                     this.SalutationPositionInMm.Equals(input.SalutationPositionInMm))
                ) && 
                (
                    this.SalutationVerticalAlignment == input.SalutationVerticalAlignment ||
                    (this.SalutationVerticalAlignment != null &&
                     this.SalutationVerticalAlignment.Equals(input.SalutationVerticalAlignment))
                ) && 
                (
                    this.SalutationVisibility == input.SalutationVisibility ||
                    (this.SalutationVisibility != null &&
                     this.SalutationVisibility.Equals(input.SalutationVisibility))
                ) && 
                (
                    this.DateColor == input.DateColor ||
                    (this.DateColor != null &&
                     this.DateColor.Equals(input.DateColor))
                ) && 
                (
                    this.DateFontFamily == input.DateFontFamily ||
                    (this.DateFontFamily != null &&
                     this.DateFontFamily.Equals(input.DateFontFamily))
                ) && 
                (
                    this.DateFontSize == input.DateFontSize ||
                    (this.DateFontSize != null &&
                     this.DateFontSize.Equals(input.DateFontSize))
                ) && 
                (
                    this.DateHorizontalAlignment == input.DateHorizontalAlignment ||
                    (this.DateHorizontalAlignment != null &&
                     this.DateHorizontalAlignment.Equals(input.DateHorizontalAlignment))
                ) && 
                (
                    this.DatePositionInMm == input.DatePositionInMm ||
                    (this.DatePositionInMm != null &&
                     this.DatePositionInMm.Equals(input.DatePositionInMm))
                ) && 
                (
                    this.DateVerticalAlignment == input.DateVerticalAlignment ||
                    (this.DateVerticalAlignment != null &&
                     this.DateVerticalAlignment.Equals(input.DateVerticalAlignment))
                ) && 
                (
                    this.DateVisibility == input.DateVisibility ||
                    (this.DateVisibility != null &&
                     this.DateVisibility.Equals(input.DateVisibility))
                ) && 
                (
                    this.EndTimeColor == input.EndTimeColor ||
                    (this.EndTimeColor != null &&
                     this.EndTimeColor.Equals(input.EndTimeColor))
                ) && 
                (
                    this.EndTimeFontFamily == input.EndTimeFontFamily ||
                    (this.EndTimeFontFamily != null &&
                     this.EndTimeFontFamily.Equals(input.EndTimeFontFamily))
                ) && 
                (
                    this.EndTimeFontSize == input.EndTimeFontSize ||
                    (this.EndTimeFontSize != null &&
                     this.EndTimeFontSize.Equals(input.EndTimeFontSize))
                ) && 
                (
                    this.EndTimeHorizontalAlignment == input.EndTimeHorizontalAlignment ||
                    (this.EndTimeHorizontalAlignment != null &&
                     this.EndTimeHorizontalAlignment.Equals(input.EndTimeHorizontalAlignment))
                ) && 
                (
                    this.EndTimePositionInMm == input.EndTimePositionInMm ||
                    (this.EndTimePositionInMm != null &&
                     this.EndTimePositionInMm.Equals(input.EndTimePositionInMm))
                ) && 
                (
                    this.EndTimeVerticalAlignment == input.EndTimeVerticalAlignment ||
                    (this.EndTimeVerticalAlignment != null &&
                     this.EndTimeVerticalAlignment.Equals(input.EndTimeVerticalAlignment))
                ) && 
                (
                    this.EndTimeVisibility == input.EndTimeVisibility ||
                    (this.EndTimeVisibility != null &&
                     this.EndTimeVisibility.Equals(input.EndTimeVisibility))
                ) && 
                (
                    this.CustomText1Color == input.CustomText1Color ||
                    (this.CustomText1Color != null &&
                     this.CustomText1Color.Equals(input.CustomText1Color))
                ) && 
                (
                    this.CustomText1FontFamily == input.CustomText1FontFamily ||
                    (this.CustomText1FontFamily != null &&
                     this.CustomText1FontFamily.Equals(input.CustomText1FontFamily))
                ) && 
                (
                    this.CustomText1FontSize == input.CustomText1FontSize ||
                    (this.CustomText1FontSize != null &&
                     this.CustomText1FontSize.Equals(input.CustomText1FontSize))
                ) && 
                (
                    this.CustomText1HorizontalAlignment == input.CustomText1HorizontalAlignment ||
                    (this.CustomText1HorizontalAlignment != null &&
                     this.CustomText1HorizontalAlignment.Equals(input.CustomText1HorizontalAlignment))
                ) && 
                (
                    this.CustomText1PositionInMm == input.CustomText1PositionInMm ||
                    (this.CustomText1PositionInMm != null &&
                     this.CustomText1PositionInMm.Equals(input.CustomText1PositionInMm))
                ) && 
                (
                    this.CustomText1VerticalAlignment == input.CustomText1VerticalAlignment ||
                    (this.CustomText1VerticalAlignment != null &&
                     this.CustomText1VerticalAlignment.Equals(input.CustomText1VerticalAlignment))
                ) && 
                (
                    this.CustomText1Visibility == input.CustomText1Visibility ||
                    (this.CustomText1Visibility != null &&
                     this.CustomText1Visibility.Equals(input.CustomText1Visibility))
                ) && 
                (
                    this.CustomText2Color == input.CustomText2Color ||
                    (this.CustomText2Color != null &&
                     this.CustomText2Color.Equals(input.CustomText2Color))
                ) && 
                (
                    this.CustomText2FontFamily == input.CustomText2FontFamily ||
                    (this.CustomText2FontFamily != null &&
                     this.CustomText2FontFamily.Equals(input.CustomText2FontFamily))
                ) && 
                (
                    this.CustomText2FontSize == input.CustomText2FontSize ||
                    (this.CustomText2FontSize != null &&
                     this.CustomText2FontSize.Equals(input.CustomText2FontSize))
                ) && 
                (
                    this.CustomText2HorizontalAlignment == input.CustomText2HorizontalAlignment ||
                    (this.CustomText2HorizontalAlignment != null &&
                     this.CustomText2HorizontalAlignment.Equals(input.CustomText2HorizontalAlignment))
                ) && 
                (
                    this.CustomText2PositionInMm == input.CustomText2PositionInMm ||
                    (this.CustomText2PositionInMm != null &&
                     this.CustomText2PositionInMm.Equals(input.CustomText2PositionInMm))
                ) && 
                (
                    this.CustomText2VerticalAlignment == input.CustomText2VerticalAlignment ||
                    (this.CustomText2VerticalAlignment != null &&
                     this.CustomText2VerticalAlignment.Equals(input.CustomText2VerticalAlignment))
                ) && 
                (
                    this.CustomText2Visibility == input.CustomText2Visibility ||
                    (this.CustomText2Visibility != null &&
                     this.CustomText2Visibility.Equals(input.CustomText2Visibility))
                ) && 
                (
                    this.CustomText3Color == input.CustomText3Color ||
                    (this.CustomText3Color != null &&
                     this.CustomText3Color.Equals(input.CustomText3Color))
                ) && 
                (
                    this.CustomText3FontFamily == input.CustomText3FontFamily ||
                    (this.CustomText3FontFamily != null &&
                     this.CustomText3FontFamily.Equals(input.CustomText3FontFamily))
                ) && 
                (
                    this.CustomText3FontSize == input.CustomText3FontSize ||
                    (this.CustomText3FontSize != null &&
                     this.CustomText3FontSize.Equals(input.CustomText3FontSize))
                ) && 
                (
                    this.CustomText3HorizontalAlignment == input.CustomText3HorizontalAlignment ||
                    (this.CustomText3HorizontalAlignment != null &&
                     this.CustomText3HorizontalAlignment.Equals(input.CustomText3HorizontalAlignment))
                ) && 
                (
                    this.CustomText3PositionInMm == input.CustomText3PositionInMm ||
                    (this.CustomText3PositionInMm != null &&
                     this.CustomText3PositionInMm.Equals(input.CustomText3PositionInMm))
                ) && 
                (
                    this.CustomText3VerticalAlignment == input.CustomText3VerticalAlignment ||
                    (this.CustomText3VerticalAlignment != null &&
                     this.CustomText3VerticalAlignment.Equals(input.CustomText3VerticalAlignment))
                ) && 
                (
                    this.CustomText3Visibility == input.CustomText3Visibility ||
                    (this.CustomText3Visibility != null &&
                     this.CustomText3Visibility.Equals(input.CustomText3Visibility))
                ) && 
                (
                    this.LastNameColor == input.LastNameColor ||
                    (this.LastNameColor != null &&
                     this.LastNameColor.Equals(input.LastNameColor))
                ) && 
                (
                    this.LastNameFontFamily == input.LastNameFontFamily ||
                    (this.LastNameFontFamily != null &&
                     this.LastNameFontFamily.Equals(input.LastNameFontFamily))
                ) && 
                (
                    this.LastNameFontSize == input.LastNameFontSize ||
                    (this.LastNameFontSize != null &&
                     this.LastNameFontSize.Equals(input.LastNameFontSize))
                ) && 
                (
                    this.LastNameHorizontalAlignment == input.LastNameHorizontalAlignment ||
                    (this.LastNameHorizontalAlignment != null &&
                     this.LastNameHorizontalAlignment.Equals(input.LastNameHorizontalAlignment))
                ) && 
                (
                    this.LastNamePositionInMm == input.LastNamePositionInMm ||
                    (this.LastNamePositionInMm != null &&
                     this.LastNamePositionInMm.Equals(input.LastNamePositionInMm))
                ) && 
                (
                    this.LastNameVerticalAlignment == input.LastNameVerticalAlignment ||
                    (this.LastNameVerticalAlignment != null &&
                     this.LastNameVerticalAlignment.Equals(input.LastNameVerticalAlignment))
                ) && 
                (
                    this.LastNameVisibility == input.LastNameVisibility ||
                    (this.LastNameVisibility != null &&
                     this.LastNameVisibility.Equals(input.LastNameVisibility))
                ) && 
                (
                    this.LastName2Color == input.LastName2Color ||
                    (this.LastName2Color != null &&
                     this.LastName2Color.Equals(input.LastName2Color))
                ) && 
                (
                    this.LastName2FontFamily == input.LastName2FontFamily ||
                    (this.LastName2FontFamily != null &&
                     this.LastName2FontFamily.Equals(input.LastName2FontFamily))
                ) && 
                (
                    this.LastName2FontSize == input.LastName2FontSize ||
                    (this.LastName2FontSize != null &&
                     this.LastName2FontSize.Equals(input.LastName2FontSize))
                ) && 
                (
                    this.LastName2HorizontalAlignment == input.LastName2HorizontalAlignment ||
                    (this.LastName2HorizontalAlignment != null &&
                     this.LastName2HorizontalAlignment.Equals(input.LastName2HorizontalAlignment))
                ) && 
                (
                    this.LastName2PositionInMm == input.LastName2PositionInMm ||
                    (this.LastName2PositionInMm != null &&
                     this.LastName2PositionInMm.Equals(input.LastName2PositionInMm))
                ) && 
                (
                    this.LastName2VerticalAlignment == input.LastName2VerticalAlignment ||
                    (this.LastName2VerticalAlignment != null &&
                     this.LastName2VerticalAlignment.Equals(input.LastName2VerticalAlignment))
                ) && 
                (
                    this.LastName2Visibility == input.LastName2Visibility ||
                    (this.LastName2Visibility != null &&
                     this.LastName2Visibility.Equals(input.LastName2Visibility))
                ) && 
                (
                    this.GuestCountColor == input.GuestCountColor ||
                    (this.GuestCountColor != null &&
                     this.GuestCountColor.Equals(input.GuestCountColor))
                ) && 
                (
                    this.GuestCountFontFamily == input.GuestCountFontFamily ||
                    (this.GuestCountFontFamily != null &&
                     this.GuestCountFontFamily.Equals(input.GuestCountFontFamily))
                ) && 
                (
                    this.GuestCountFontSize == input.GuestCountFontSize ||
                    (this.GuestCountFontSize != null &&
                     this.GuestCountFontSize.Equals(input.GuestCountFontSize))
                ) && 
                (
                    this.GuestCountHorizontalAlignment == input.GuestCountHorizontalAlignment ||
                    (this.GuestCountHorizontalAlignment != null &&
                     this.GuestCountHorizontalAlignment.Equals(input.GuestCountHorizontalAlignment))
                ) && 
                (
                    this.GuestCountPositionInMm == input.GuestCountPositionInMm ||
                    (this.GuestCountPositionInMm != null &&
                     this.GuestCountPositionInMm.Equals(input.GuestCountPositionInMm))
                ) && 
                (
                    this.GuestCountVerticalAlignment == input.GuestCountVerticalAlignment ||
                    (this.GuestCountVerticalAlignment != null &&
                     this.GuestCountVerticalAlignment.Equals(input.GuestCountVerticalAlignment))
                ) && 
                (
                    this.GuestCountVisibility == input.GuestCountVisibility ||
                    (this.GuestCountVisibility != null &&
                     this.GuestCountVisibility.Equals(input.GuestCountVisibility))
                ) && 
                (
                    this.GuestCountInfoTextColor == input.GuestCountInfoTextColor ||
                    (this.GuestCountInfoTextColor != null &&
                     this.GuestCountInfoTextColor.Equals(input.GuestCountInfoTextColor))
                ) && 
                (
                    this.GuestCountInfoTextFontFamily == input.GuestCountInfoTextFontFamily ||
                    (this.GuestCountInfoTextFontFamily != null &&
                     this.GuestCountInfoTextFontFamily.Equals(input.GuestCountInfoTextFontFamily))
                ) && 
                (
                    this.GuestCountInfoTextFontSize == input.GuestCountInfoTextFontSize ||
                    (this.GuestCountInfoTextFontSize != null &&
                     this.GuestCountInfoTextFontSize.Equals(input.GuestCountInfoTextFontSize))
                ) && 
                (
                    this.GuestCountInfoTextHorizontalAlignment == input.GuestCountInfoTextHorizontalAlignment ||
                    (this.GuestCountInfoTextHorizontalAlignment != null &&
                     this.GuestCountInfoTextHorizontalAlignment.Equals(input.GuestCountInfoTextHorizontalAlignment))
                ) && 
                (
                    this.GuestCountInfoTextPositionInMm == input.GuestCountInfoTextPositionInMm ||
                    (this.GuestCountInfoTextPositionInMm != null &&
                     this.GuestCountInfoTextPositionInMm.Equals(input.GuestCountInfoTextPositionInMm))
                ) && 
                (
                    this.GuestCountInfoTextVerticalAlignment == input.GuestCountInfoTextVerticalAlignment ||
                    (this.GuestCountInfoTextVerticalAlignment != null &&
                     this.GuestCountInfoTextVerticalAlignment.Equals(input.GuestCountInfoTextVerticalAlignment))
                ) && 
                (
                    this.GuestCountInfoTextVisibility == input.GuestCountInfoTextVisibility ||
                    (this.GuestCountInfoTextVisibility != null &&
                     this.GuestCountInfoTextVisibility.Equals(input.GuestCountInfoTextVisibility))
                ) && 
                (
                    this.SpecialColor == input.SpecialColor ||
                    (this.SpecialColor != null &&
                     this.SpecialColor.Equals(input.SpecialColor))
                ) && 
                (
                    this.SpecialFontFamily == input.SpecialFontFamily ||
                    (this.SpecialFontFamily != null &&
                     this.SpecialFontFamily.Equals(input.SpecialFontFamily))
                ) && 
                (
                    this.SpecialFontSize == input.SpecialFontSize ||
                    (this.SpecialFontSize != null &&
                     this.SpecialFontSize.Equals(input.SpecialFontSize))
                ) && 
                (
                    this.SpecialHorizontalAlignment == input.SpecialHorizontalAlignment ||
                    (this.SpecialHorizontalAlignment != null &&
                     this.SpecialHorizontalAlignment.Equals(input.SpecialHorizontalAlignment))
                ) && 
                (
                    this.SpecialPositionInMm == input.SpecialPositionInMm ||
                    (this.SpecialPositionInMm != null &&
                     this.SpecialPositionInMm.Equals(input.SpecialPositionInMm))
                ) && 
                (
                    this.SpecialVerticalAlignment == input.SpecialVerticalAlignment ||
                    (this.SpecialVerticalAlignment != null &&
                     this.SpecialVerticalAlignment.Equals(input.SpecialVerticalAlignment))
                ) && 
                (
                    this.SpecialVisibility == input.SpecialVisibility ||
                    (this.SpecialVisibility != null &&
                     this.SpecialVisibility.Equals(input.SpecialVisibility))
                ) && 
                (
                    this.TablesColor == input.TablesColor ||
                    (this.TablesColor != null &&
                     this.TablesColor.Equals(input.TablesColor))
                ) && 
                (
                    this.TablesFontFamily == input.TablesFontFamily ||
                    (this.TablesFontFamily != null &&
                     this.TablesFontFamily.Equals(input.TablesFontFamily))
                ) && 
                (
                    this.TablesFontSize == input.TablesFontSize ||
                    (this.TablesFontSize != null &&
                     this.TablesFontSize.Equals(input.TablesFontSize))
                ) && 
                (
                    this.TablesHorizontalAlignment == input.TablesHorizontalAlignment ||
                    (this.TablesHorizontalAlignment != null &&
                     this.TablesHorizontalAlignment.Equals(input.TablesHorizontalAlignment))
                ) && 
                (
                    this.TablesPositionInMm == input.TablesPositionInMm ||
                    (this.TablesPositionInMm != null &&
                     this.TablesPositionInMm.Equals(input.TablesPositionInMm))
                ) && 
                (
                    this.TablesVerticalAlignment == input.TablesVerticalAlignment ||
                    (this.TablesVerticalAlignment != null &&
                     this.TablesVerticalAlignment.Equals(input.TablesVerticalAlignment))
                ) && 
                (
                    this.TablesVisibility == input.TablesVisibility ||
                    (this.TablesVisibility != null &&
                     this.TablesVisibility.Equals(input.TablesVisibility))
                ) && 
                (
                    this.StartTimeColor == input.StartTimeColor ||
                    (this.StartTimeColor != null &&
                     this.StartTimeColor.Equals(input.StartTimeColor))
                ) && 
                (
                    this.StartTimeFontFamily == input.StartTimeFontFamily ||
                    (this.StartTimeFontFamily != null &&
                     this.StartTimeFontFamily.Equals(input.StartTimeFontFamily))
                ) && 
                (
                    this.StartTimeFontSize == input.StartTimeFontSize ||
                    (this.StartTimeFontSize != null &&
                     this.StartTimeFontSize.Equals(input.StartTimeFontSize))
                ) && 
                (
                    this.StartTimeHorizontalAlignment == input.StartTimeHorizontalAlignment ||
                    (this.StartTimeHorizontalAlignment != null &&
                     this.StartTimeHorizontalAlignment.Equals(input.StartTimeHorizontalAlignment))
                ) && 
                (
                    this.StartTimePositionInMm == input.StartTimePositionInMm ||
                    (this.StartTimePositionInMm != null &&
                     this.StartTimePositionInMm.Equals(input.StartTimePositionInMm))
                ) && 
                (
                    this.StartTimeVerticalAlignment == input.StartTimeVerticalAlignment ||
                    (this.StartTimeVerticalAlignment != null &&
                     this.StartTimeVerticalAlignment.Equals(input.StartTimeVerticalAlignment))
                ) && 
                (
                    this.StartTimeVisibility == input.StartTimeVisibility ||
                    (this.StartTimeVisibility != null &&
                     this.StartTimeVisibility.Equals(input.StartTimeVisibility))
                ) && 
                (
                    this.FirstNameColor == input.FirstNameColor ||
                    (this.FirstNameColor != null &&
                     this.FirstNameColor.Equals(input.FirstNameColor))
                ) && 
                (
                    this.FirstNameFontFamily == input.FirstNameFontFamily ||
                    (this.FirstNameFontFamily != null &&
                     this.FirstNameFontFamily.Equals(input.FirstNameFontFamily))
                ) && 
                (
                    this.FirstNameFontSize == input.FirstNameFontSize ||
                    (this.FirstNameFontSize != null &&
                     this.FirstNameFontSize.Equals(input.FirstNameFontSize))
                ) && 
                (
                    this.FirstNameHorizontalAlignment == input.FirstNameHorizontalAlignment ||
                    (this.FirstNameHorizontalAlignment != null &&
                     this.FirstNameHorizontalAlignment.Equals(input.FirstNameHorizontalAlignment))
                ) && 
                (
                    this.FirstNamePositionInMm == input.FirstNamePositionInMm ||
                    (this.FirstNamePositionInMm != null &&
                     this.FirstNamePositionInMm.Equals(input.FirstNamePositionInMm))
                ) && 
                (
                    this.FirstNameVerticalAlignment == input.FirstNameVerticalAlignment ||
                    (this.FirstNameVerticalAlignment != null &&
                     this.FirstNameVerticalAlignment.Equals(input.FirstNameVerticalAlignment))
                ) && 
                (
                    this.FirstNameVisibility == input.FirstNameVisibility ||
                    (this.FirstNameVisibility != null &&
                     this.FirstNameVisibility.Equals(input.FirstNameVisibility))
                ) && 
                (
                    this.RoomRequestColor == input.RoomRequestColor ||
                    (this.RoomRequestColor != null &&
                     this.RoomRequestColor.Equals(input.RoomRequestColor))
                ) && 
                (
                    this.RoomRequestFontFamily == input.RoomRequestFontFamily ||
                    (this.RoomRequestFontFamily != null &&
                     this.RoomRequestFontFamily.Equals(input.RoomRequestFontFamily))
                ) && 
                (
                    this.RoomRequestFontSize == input.RoomRequestFontSize ||
                    (this.RoomRequestFontSize != null &&
                     this.RoomRequestFontSize.Equals(input.RoomRequestFontSize))
                ) && 
                (
                    this.RoomRequestHorizontalAlignment == input.RoomRequestHorizontalAlignment ||
                    (this.RoomRequestHorizontalAlignment != null &&
                     this.RoomRequestHorizontalAlignment.Equals(input.RoomRequestHorizontalAlignment))
                ) && 
                (
                    this.RoomRequestPositionInMm == input.RoomRequestPositionInMm ||
                    (this.RoomRequestPositionInMm != null &&
                     this.RoomRequestPositionInMm.Equals(input.RoomRequestPositionInMm))
                ) && 
                (
                    this.RoomRequestVerticalAlignment == input.RoomRequestVerticalAlignment ||
                    (this.RoomRequestVerticalAlignment != null &&
                     this.RoomRequestVerticalAlignment.Equals(input.RoomRequestVerticalAlignment))
                ) && 
                (
                    this.RoomRequestVisibility == input.RoomRequestVisibility ||
                    (this.RoomRequestVisibility != null &&
                     this.RoomRequestVisibility.Equals(input.RoomRequestVisibility))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // unchecked keeps the repeated multiply-and-add wrapping around on overflow instead of
            // throwing OverflowException, even when the project is built with overflow checking
            // turned on. The wrapped value is still a valid hash code.
            unchecked // Overflow is fine, just wrap
            {
                // Starts from 41, and for each non-null property sets hashCode = hashCode * 59 +
                // that string's hash. With every property null, nothing is added and the result is
                // 41. With only FontSize set to a string whose hash is h, the result is 41 * 59 +
                // h = 2419 + h.
                int hashCode = 41;
                // Null properties are skipped rather than mixed in as zero. An object with only
                // FontSize = "A" and one with only FreiText1 = "A" therefore both hash to 2419
                // plus the hash of "A". Such a collision is allowed, because Equals still tells
                // the two objects apart.
                if (this.FontSize != null)
                    hashCode = hashCode * 59 + this.FontSize.GetHashCode();
                // Each step multiplies the running value by 59 before adding, so the position of a
                // value matters. FontSize = "a" with FreiText1 = "b" gives (2419 + hash of "a") *
                // 59 + hash of "b", which generally differs from the result with the two values
                // swapped.
                if (this.FreiText1 != null)
                    hashCode = hashCode * 59 + this.FreiText1.GetHashCode();
                if (this.FreiText2 != null)
                    hashCode = hashCode * 59 + this.FreiText2.GetHashCode();
                if (this.FreiText3 != null)
                    hashCode = hashCode * 59 + this.FreiText3.GetHashCode();
                // Grid and page values are hashed as strings, so "3" and "03" contribute
                // differently. This matches Equals, which also treats them as different values.
                if (this.NumberOfColumns != null)
                    hashCode = hashCode * 59 + this.NumberOfColumns.GetHashCode();
                if (this.NumberOfRows != null)
                    hashCode = hashCode * 59 + this.NumberOfRows.GetHashCode();
                if (this.PageHeight != null)
                    hashCode = hashCode * 59 + this.PageHeight.GetHashCode();
                if (this.PageWidth != null)
                    hashCode = hashCode * 59 + this.PageWidth.GetHashCode();
                // The Salutation steps are the first of fifteen seven-step blocks. The required
                // rule is that equal objects give equal hashes. It holds because every property
                // that Equals compares is hashed here from the same string.
                if (this.SalutationColor != null)
                    hashCode = hashCode * 59 + this.SalutationColor.GetHashCode();
                if (this.SalutationFontFamily != null)
                    hashCode = hashCode * 59 + this.SalutationFontFamily.GetHashCode();
                if (this.SalutationFontSize != null)
                    hashCode = hashCode * 59 + this.SalutationFontSize.GetHashCode();
                if (this.SalutationHorizontalAlignment != null)
                    hashCode = hashCode * 59 + this.SalutationHorizontalAlignment.GetHashCode();
                if (this.SalutationPositionInMm != null)
                    hashCode = hashCode * 59 + this.SalutationPositionInMm.GetHashCode();
                if (this.SalutationVerticalAlignment != null)
                    hashCode = hashCode * 59 + this.SalutationVerticalAlignment.GetHashCode();
                if (this.SalutationVisibility != null)
                    hashCode = hashCode * 59 + this.SalutationVisibility.GetHashCode();
                // Even without large string hashes, 41 multiplied by 59 five times is about 29.3
                // billion, beyond the int range. Wrapping is therefore routine once a handful of
                // properties are set, and that is expected rather than an error.
                if (this.DateColor != null)
                    hashCode = hashCode * 59 + this.DateColor.GetHashCode();
                if (this.DateFontFamily != null)
                    hashCode = hashCode * 59 + this.DateFontFamily.GetHashCode();
                if (this.DateFontSize != null)
                    hashCode = hashCode * 59 + this.DateFontSize.GetHashCode();
                if (this.DateHorizontalAlignment != null)
                    hashCode = hashCode * 59 + this.DateHorizontalAlignment.GetHashCode();
                if (this.DatePositionInMm != null)
                    hashCode = hashCode * 59 + this.DatePositionInMm.GetHashCode();
                if (this.DateVerticalAlignment != null)
                    hashCode = hashCode * 59 + this.DateVerticalAlignment.GetHashCode();
                if (this.DateVisibility != null)
                    hashCode = hashCode * 59 + this.DateVisibility.GetHashCode();
                // Each property has its own null check, so a null in one property never stops the
                // later properties from being hashed.
                if (this.EndTimeColor != null)
                    hashCode = hashCode * 59 + this.EndTimeColor.GetHashCode();
                if (this.EndTimeFontFamily != null)
                    hashCode = hashCode * 59 + this.EndTimeFontFamily.GetHashCode();
                if (this.EndTimeFontSize != null)
                    hashCode = hashCode * 59 + this.EndTimeFontSize.GetHashCode();
                if (this.EndTimeHorizontalAlignment != null)
                    hashCode = hashCode * 59 + this.EndTimeHorizontalAlignment.GetHashCode();
                if (this.EndTimePositionInMm != null)
                    hashCode = hashCode * 59 + this.EndTimePositionInMm.GetHashCode();
                if (this.EndTimeVerticalAlignment != null)
                    hashCode = hashCode * 59 + this.EndTimeVerticalAlignment.GetHashCode();
                if (this.EndTimeVisibility != null)
                    hashCode = hashCode * 59 + this.EndTimeVisibility.GetHashCode();
                // The three CustomText blocks hash 21 properties in a row, in the same order that
                // ToString prints them and Equals compares them.
                if (this.CustomText1Color != null)
                    hashCode = hashCode * 59 + this.CustomText1Color.GetHashCode();
                if (this.CustomText1FontFamily != null)
                    hashCode = hashCode * 59 + this.CustomText1FontFamily.GetHashCode();
                if (this.CustomText1FontSize != null)
                    hashCode = hashCode * 59 + this.CustomText1FontSize.GetHashCode();
                if (this.CustomText1HorizontalAlignment != null)
                    hashCode = hashCode * 59 + this.CustomText1HorizontalAlignment.GetHashCode();
                if (this.CustomText1PositionInMm != null)
                    hashCode = hashCode * 59 + this.CustomText1PositionInMm.GetHashCode();
                if (this.CustomText1VerticalAlignment != null)
                    hashCode = hashCode * 59 + this.CustomText1VerticalAlignment.GetHashCode();
                if (this.CustomText1Visibility != null)
                    hashCode = hashCode * 59 + this.CustomText1Visibility.GetHashCode();
                // String hashes come from string.GetHashCode, which some runtimes randomise per
                // process. This result is therefore only comparable within one running process and
                // is not fit for storing or sending elsewhere.
                if (this.CustomText2Color != null)
                    hashCode = hashCode * 59 + this.CustomText2Color.GetHashCode();
                if (this.CustomText2FontFamily != null)
                    hashCode = hashCode * 59 + this.CustomText2FontFamily.GetHashCode();
                if (this.CustomText2FontSize != null)
                    hashCode = hashCode * 59 + this.CustomText2FontSize.GetHashCode();
                if (this.CustomText2HorizontalAlignment != null)
                    hashCode = hashCode * 59 + this.CustomText2HorizontalAlignment.GetHashCode();
                if (this.CustomText2PositionInMm != null)
                    hashCode = hashCode * 59 + this.CustomText2PositionInMm.GetHashCode();
                if (this.CustomText2VerticalAlignment != null)
                    hashCode = hashCode * 59 + this.CustomText2VerticalAlignment.GetHashCode();
                if (this.CustomText2Visibility != null)
                    hashCode = hashCode * 59 + this.CustomText2Visibility.GetHashCode();
                // If a property were added to Equals but left out of this method, equal objects
                // would still get equal hashes, only with more collisions. Leaving it out of
                // Equals instead would make settings that differ in it compare as equal.
                if (this.CustomText3Color != null)
                    hashCode = hashCode * 59 + this.CustomText3Color.GetHashCode();
                if (this.CustomText3FontFamily != null)
                    hashCode = hashCode * 59 + this.CustomText3FontFamily.GetHashCode();
                if (this.CustomText3FontSize != null)
                    hashCode = hashCode * 59 + this.CustomText3FontSize.GetHashCode();
                if (this.CustomText3HorizontalAlignment != null)
                    hashCode = hashCode * 59 + this.CustomText3HorizontalAlignment.GetHashCode();
                if (this.CustomText3PositionInMm != null)
                    hashCode = hashCode * 59 + this.CustomText3PositionInMm.GetHashCode();
                if (this.CustomText3VerticalAlignment != null)
                    hashCode = hashCode * 59 + this.CustomText3VerticalAlignment.GetHashCode();
                if (this.CustomText3Visibility != null)
                    hashCode = hashCode * 59 + this.CustomText3Visibility.GetHashCode();
                // The properties have public setters, so changing any of them changes this hash.
                // An instance held as a Dictionary key or in a HashSet must not be modified while
                // it is stored there, or lookups will no longer find it.
                if (this.LastNameColor != null)
                    hashCode = hashCode * 59 + this.LastNameColor.GetHashCode();
                if (this.LastNameFontFamily != null)
                    hashCode = hashCode * 59 + this.LastNameFontFamily.GetHashCode();
                if (this.LastNameFontSize != null)
                    hashCode = hashCode * 59 + this.LastNameFontSize.GetHashCode();
                if (this.LastNameHorizontalAlignment != null)
                    hashCode = hashCode * 59 + this.LastNameHorizontalAlignment.GetHashCode();
                if (this.LastNamePositionInMm != null)
                    hashCode = hashCode * 59 + this.LastNamePositionInMm.GetHashCode();
                if (this.LastNameVerticalAlignment != null)
                    hashCode = hashCode * 59 + this.LastNameVerticalAlignment.GetHashCode();
                if (this.LastNameVisibility != null)
                    hashCode = hashCode * 59 + this.LastNameVisibility.GetHashCode();
                // LastName2 is hashed separately from LastName, so moving a value from one group
                // to the other changes the result even though the same text is present.
                if (this.LastName2Color != null)
                    hashCode = hashCode * 59 + this.LastName2Color.GetHashCode();
                if (this.LastName2FontFamily != null)
                    hashCode = hashCode * 59 + this.LastName2FontFamily.GetHashCode();
                if (this.LastName2FontSize != null)
                    hashCode = hashCode * 59 + this.LastName2FontSize.GetHashCode();
                if (this.LastName2HorizontalAlignment != null)
                    hashCode = hashCode * 59 + this.LastName2HorizontalAlignment.GetHashCode();
                if (this.LastName2PositionInMm != null)
                    hashCode = hashCode * 59 + this.LastName2PositionInMm.GetHashCode();
                if (this.LastName2VerticalAlignment != null)
                    hashCode = hashCode * 59 + this.LastName2VerticalAlignment.GetHashCode();
                if (this.LastName2Visibility != null)
                    hashCode = hashCode * 59 + this.LastName2Visibility.GetHashCode();
                // Each string's own hash covers all of its characters, so a one-character change
                // in any GuestCount value normally changes the final result.
                if (this.GuestCountColor != null)
                    hashCode = hashCode * 59 + this.GuestCountColor.GetHashCode();
                if (this.GuestCountFontFamily != null)
                    hashCode = hashCode * 59 + this.GuestCountFontFamily.GetHashCode();
                if (this.GuestCountFontSize != null)
                    hashCode = hashCode * 59 + this.GuestCountFontSize.GetHashCode();
                if (this.GuestCountHorizontalAlignment != null)
                    hashCode = hashCode * 59 + this.GuestCountHorizontalAlignment.GetHashCode();
                if (this.GuestCountPositionInMm != null)
                    hashCode = hashCode * 59 + this.GuestCountPositionInMm.GetHashCode();
                if (this.GuestCountVerticalAlignment != null)
                    hashCode = hashCode * 59 + this.GuestCountVerticalAlignment.GetHashCode();
                if (this.GuestCountVisibility != null)
                    hashCode = hashCode * 59 + this.GuestCountVisibility.GetHashCode();
                // The GuestCountInfoText block follows the same null-skip, multiply-by-59 pattern
                // as every other block. It comes right after GuestCount, so the two groups cannot
                // swap values without changing the hash.
                if (this.GuestCountInfoTextColor != null)
                    hashCode = hashCode * 59 + this.GuestCountInfoTextColor.GetHashCode();
                if (this.GuestCountInfoTextFontFamily != null)
                    hashCode = hashCode * 59 + this.GuestCountInfoTextFontFamily.GetHashCode();
                if (this.GuestCountInfoTextFontSize != null)
                    hashCode = hashCode * 59 + this.GuestCountInfoTextFontSize.GetHashCode();
                if (this.GuestCountInfoTextHorizontalAlignment != null)
                    hashCode = hashCode * 59 + this.GuestCountInfoTextHorizontalAlignment.GetHashCode();
                if (this.GuestCountInfoTextPositionInMm != null)
                    hashCode = hashCode * 59 + this.GuestCountInfoTextPositionInMm.GetHashCode();
                if (this.GuestCountInfoTextVerticalAlignment != null)
                    hashCode = hashCode * 59 + this.GuestCountInfoTextVerticalAlignment.GetHashCode();
                if (this.GuestCountInfoTextVisibility != null)
                    hashCode = hashCode * 59 + this.GuestCountInfoTextVisibility.GetHashCode();
                // Visibility values are mixed in like any other text, so two objects that differ
                // only in the text of SpecialVisibility usually hash differently.
                if (this.SpecialColor != null)
                    hashCode = hashCode * 59 + this.SpecialColor.GetHashCode();
                if (this.SpecialFontFamily != null)
                    hashCode = hashCode * 59 + this.SpecialFontFamily.GetHashCode();
                if (this.SpecialFontSize != null)
                    hashCode = hashCode * 59 + this.SpecialFontSize.GetHashCode();
                if (this.SpecialHorizontalAlignment != null)
                    hashCode = hashCode * 59 + this.SpecialHorizontalAlignment.GetHashCode();
                if (this.SpecialPositionInMm != null)
                    hashCode = hashCode * 59 + this.SpecialPositionInMm.GetHashCode();
                if (this.SpecialVerticalAlignment != null)
                    hashCode = hashCode * 59 + this.SpecialVerticalAlignment.GetHashCode();
                if (this.SpecialVisibility != null)
                    hashCode = hashCode * 59 + this.SpecialVisibility.GetHashCode();
                if (this.TablesColor != null)
                    hashCode = hashCode * 59 + this.TablesColor.GetHashCode();
                if (this.TablesFontFamily != null)
                    hashCode = hashCode * 59 + this.TablesFontFamily.GetHashCode();
                if (this.TablesFontSize != null)
                    hashCode = hashCode * 59 + this.TablesFontSize.GetHashCode();
                if (this.TablesHorizontalAlignment != null)
                    hashCode = hashCode * 59 + this.TablesHorizontalAlignment.GetHashCode();
                if (this.TablesPositionInMm != null)
                    hashCode = hashCode * 59 + this.TablesPositionInMm.GetHashCode();
                if (this.TablesVerticalAlignment != null)
                    hashCode = hashCode * 59 + this.TablesVerticalAlignment.GetHashCode();
                if (this.TablesVisibility != null)
                    hashCode = hashCode * 59 + this.TablesVisibility.GetHashCode();
                // The StartTime steps follow declaration order, far from EndTime, matching the
                // order used by Equals and ToString.
                if (this.StartTimeColor != null)
                    hashCode = hashCode * 59 + this.StartTimeColor.GetHashCode();
                if (this.StartTimeFontFamily != null)
                    hashCode = hashCode * 59 + this.StartTimeFontFamily.GetHashCode();
                if (this.StartTimeFontSize != null)
                    hashCode = hashCode * 59 + this.StartTimeFontSize.GetHashCode();
                if (this.StartTimeHorizontalAlignment != null)
                    hashCode = hashCode * 59 + this.StartTimeHorizontalAlignment.GetHashCode();
                if (this.StartTimePositionInMm != null)
                    hashCode = hashCode * 59 + this.StartTimePositionInMm.GetHashCode();
                if (this.StartTimeVerticalAlignment != null)
                    hashCode = hashCode * 59 + this.StartTimeVerticalAlignment.GetHashCode();
                if (this.StartTimeVisibility != null)
                    hashCode = hashCode * 59 + this.StartTimeVisibility.GetHashCode();
                if (this.FirstNameColor != null)
                    hashCode = hashCode * 59 + this.FirstNameColor.GetHashCode();
                if (this.FirstNameFontFamily != null)
                    hashCode = hashCode * 59 + this.FirstNameFontFamily.GetHashCode();
                if (this.FirstNameFontSize != null)
                    hashCode = hashCode * 59 + this.FirstNameFontSize.GetHashCode();
                if (this.FirstNameHorizontalAlignment != null)
                    hashCode = hashCode * 59 + this.FirstNameHorizontalAlignment.GetHashCode();
                if (this.FirstNamePositionInMm != null)
                    hashCode = hashCode * 59 + this.FirstNamePositionInMm.GetHashCode();
                if (this.FirstNameVerticalAlignment != null)
                    hashCode = hashCode * 59 + this.FirstNameVerticalAlignment.GetHashCode();
                if (this.FirstNameVisibility != null)
                    hashCode = hashCode * 59 + this.FirstNameVisibility.GetHashCode();
                // The RoomRequest block is the last. After it, every one of the 113 properties has
                // had its chance to contribute.
                if (this.RoomRequestColor != null)
                    hashCode = hashCode * 59 + this.RoomRequestColor.GetHashCode();
                if (this.RoomRequestFontFamily != null)
                    hashCode = hashCode * 59 + this.RoomRequestFontFamily.GetHashCode();
                if (this.RoomRequestFontSize != null)
                    hashCode = hashCode * 59 + this.RoomRequestFontSize.GetHashCode();
                if (this.RoomRequestHorizontalAlignment != null)
                    hashCode = hashCode * 59 + this.RoomRequestHorizontalAlignment.GetHashCode();
                if (this.RoomRequestPositionInMm != null)
                    hashCode = hashCode * 59 + this.RoomRequestPositionInMm.GetHashCode();
                if (this.RoomRequestVerticalAlignment != null)
                    hashCode = hashCode * 59 + this.RoomRequestVerticalAlignment.GetHashCode();
                if (this.RoomRequestVisibility != null)
                    hashCode = hashCode * 59 + this.RoomRequestVisibility.GetHashCode();
                // Returns the wrapped running value, which may be negative after overflow. Nothing
                // is cached, so each call repeats all 113 null checks and reflects the current
                // values.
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
            // An empty iterator: no property is checked, so Validator and any other
            // IValidatableObject caller always get no results and treat the object as valid
            // whatever text it holds. This is an explicit interface implementation, reachable only
            // through an IValidatableObject reference, and validationContext is never read.
            yield break;
        }
    }

}
