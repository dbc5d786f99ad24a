/*
 * Renders one reservation of a plan as a bar placed with a CSS transform. Size, position and CSS
 * variables come from the block's pixel and column values. The bar has a left part with the guest
 * count and label, a right part with status icons and chips, and optionally a row of colour dots.
 * Most icons depend only on the reservation's fields. Some also need a switch in AdminSettings.
 * Waiting-list mode changes the height, adds a row variable and drops the alternative classes.
 */
using System;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using ValreFen.Components.Services;
using ObveVik.Model;

namespace ValreFen.Components.Controls;

public class BpBlock : ComponentBase
{
    /// <summary>
    /// Added as a value-less attribute to every element rendered here, so styles scoped with this
    /// attribute match each of them.
    /// </summary>
    private const string ScopeId = "b-8hz8qdgtph";
    /// <summary>
    /// When a reservation's AppProviderId equals this value, the bar shows the Google icon instead
    /// of a provider chip.
    /// </summary>
    internal const int GoogleAppProviderId = 99;

    /// <summary>
    /// Required because BuildRenderTree reads Block and Block.Res without null checks.
    /// </summary>
    [Parameter]
    [EditorRequired]
    public Belegungsplan.BlockVM Block { get; set; }

    /// <summary>
    /// Appended unchanged to the outer class list. The empty default keeps the text "null" out of
    /// it.
    /// </summary>
    [Parameter]
    public string Css { get; set; } = "";

    /// <summary>Id of the bar, so the plan can scroll to where the reservation is drawn.</summary>
    [Parameter]
    public string? Id { get; set; }

    [Parameter]
    public AdminSettings? AdminSettings { get; set; }

    /// <summary>
    /// Sets the bar height directly. Waiting-list bars are 2px shorter, so 30 gives 28px. Left
    /// unset, it is 0.
    /// </summary>
    [Parameter]
    public int RowHeightPx { get; set; }

    /// <summary>True, wenn der Block zur Warteliste gehört.</summary>
    [Parameter]
    public bool IsWaitingList { get; set; }

    /// <summary>
    /// Pixel values use the invariant culture with one decimal, so 12.345 becomes "12.3" with a dot
    /// even under a comma culture, keeping the CSS valid. --flags-w reserves 6px per flag with a
    /// non-blank colour: three flags with two coloured give 12px, and no flags give 0px.
    /// </summary>
    private string BlockStyle  => $"transform: translate({Block.LeftPx.ToString("F1", CultureInfo.InvariantCulture)}px, {Block.TopPx.ToString("F1", CultureInfo.InvariantCulture)}px); width: {Block.WidthPx.ToString("F1", CultureInfo.InvariantCulture)}px; height: {(IsWaitingList ? (RowHeightPx - 2).ToString() : RowHeightPx.ToString())}px; --c-start:{Block.ColStart}; --c-end:{Block.ColEnd};{(IsWaitingList ? $" --row:{Block.Track};" : "")} --flags-w: {(Block.Res.Flags!=null  ? Block.Res.Flags.Count(f => !string.IsNullOrWhiteSpace(f.Color)) * 6 : 0)}px;";

    /// <summary>
    /// Supplies the localized tooltip texts for the status icons, looked up by key.
    /// </summary>
    [Inject]
    private LocalizationService L { get; set; } = default!;

    /// <summary>
    /// Builds the outer div, then the left and right parts, then the optional flag dots, and closes
    /// the outer div last. Each OpenElement is paired with a CloseElement.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var res = Block.Res;

        // In waiting-list mode neither alternative class is set. Empty strings still leave their
        // separating spaces in the class attribute.
        var altClass = IsWaitingList ? "" : Block.HasAlternative ? "has-alt" : "";
        var altOfClass = IsWaitingList ? "" : Block.IsAlternativeOf ? "is-alt-of" : "";

        builder.OpenElement(0, "div");
        builder.AddAttribute(108, "id", Id);
        builder.AddAttribute(1, "class", "bp-block " + Css + " " + altClass + " " + altOfClass);
        builder.AddAttribute(2, "style", BlockStyle);
        builder.AddAttribute(3, "data-tooltip", Block.Title);
        builder.AddAttribute(4, "data-res-id", Block.ResId);
        builder.AddAttribute(5, "data-res-group", Block.GroupKey);
        builder.AddAttribute(6, "data-role", Block.Role);
        builder.AddAttribute(7, ScopeId);

        // Linke Seite: Personen und Name
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "blk-left");
        builder.AddAttribute(10, ScopeId);

        builder.OpenElement(11, "div");
        // is-overcap is added when the block reports more guests than allowed.
        builder.AddAttribute(12, "class", "blk-pax " + (Block.IsOverCap ? "is-overcap" : ""));
        builder.AddAttribute(13, ScopeId);
        builder.AddContent(14, Block.Pax);
        // Children are appended after the guest count, so 4 guests with 2 children read "4 (2)". A
        // count of zero adds nothing.
        if (res.NumChildren > 0)
        {
            builder.OpenElement(15, "span");
            builder.AddAttribute(16, "class", "blk-children");
            builder.AddAttribute(17, ScopeId);
            builder.AddContent(18, " (");
            builder.AddContent(19, res.NumChildren);
            builder.AddContent(20, ")");
            builder.CloseElement();
        }
        builder.CloseElement();
        // Puts the same whitespace between elements that the markup layout has.
        builder.AddMarkupContent(21, "\r\n        ");

        // These name classes depend on Role as well as the alternative flags. Unlike altClass,
        // they are not suppressed on the waiting list.
        var hasAltMain = Block.HasAlternative && Block.Role == "main" ? "has-alt-main" : "";
        var isAlt = Block.IsAlternativeOf && Block.Role == "alt" ? "is-alt" : "";
        builder.OpenElement(22, "span");
        builder.AddAttribute(23, "class", "name " + hasAltMain + " " + isAlt);
        builder.AddAttribute(24, ScopeId);
        builder.AddContent(25, Block.Label);
        builder.CloseElement();

        builder.CloseElement();
        builder.AddMarkupContent(26, "\r\n    ");

        // Rechte Seite: Symbole
        builder.OpenElement(27, "div");
        builder.AddAttribute(28, "class", "blk-right");
        builder.AddAttribute(29, ScopeId);

        if (AdminSettings?.ShowAppProviderInReservationBar == true)
        {
            // A non-blank ReservationSource wins. Otherwise the Google id yields "Google", and
            // anything else yields null, so nothing is shown.
            var provider = !string.IsNullOrWhiteSpace(res.ReservationSource)
                ? res.ReservationSource
                : res.AppProviderId == GoogleAppProviderId ? "Google" : null;
            if (provider != null)
            {
                // With the Google id the icon is drawn even when ReservationSource held other
                // text, so that text is not shown.
                if (res.AppProviderId == GoogleAppProviderId)
                {
                    builder.OpenElement(30, "i");
                    builder.AddAttribute(31, "class", "mdi mdi-google");
                    builder.AddAttribute(32, "title", "Google");
                    builder.AddAttribute(33, "style", "color: white;");
                    builder.AddAttribute(34, ScopeId);
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(35, "span");
                    builder.AddAttribute(36, "class", "chip chip--appprovider");
                    builder.AddAttribute(37, ScopeId);
                    builder.AddContent(38, provider);
                    builder.CloseElement();
                }
            }
        }

        if (!string.IsNullOrWhiteSpace(res.Note))
        {
            builder.OpenElement(39, "i");
            builder.AddAttribute(40, "class", "fa-regular fa-message");
            builder.AddAttribute(41, "title", res.Note);
            builder.AddAttribute(42, ScopeId);
            builder.CloseElement();
        }

        // Inside the block Contact is non-null, since a null Contact leaves the check with null.
        // The contact note uses the same icon as the reservation note, drawn in red.
        if (!string.IsNullOrWhiteSpace(res.Contact?.Note))
        {
            builder.OpenElement(43, "i");
            builder.AddAttribute(44, "class", "fa-regular fa-message");
            builder.AddAttribute(45, "style", "color:red;");
            builder.AddAttribute(46, "title", res.Contact.Note);
            builder.AddAttribute(47, ScopeId);
            builder.CloseElement();
        }

        if (AdminSettings?.ShowHotelRoomNrInReservationBar == true && !string.IsNullOrWhiteSpace(Block.HotelRooms))
        {
            builder.OpenElement(48, "span");
            builder.AddAttribute(49, "class", "chip chip--hotelroom");
            builder.AddAttribute(50, ScopeId);
            builder.AddContent(51, Block.HotelRooms);
            builder.CloseElement();
        }

        // Preferred rooms are joined by name, falling back to Id when the name is empty. Rooms
        // named "A" and unnamed Id 7 give "A, 7".
        if (res.RoomPreference?.Any() == true)
        {
            builder.OpenElement(52, "span");
            builder.AddAttribute(53, "class", "chip chip--room");
            builder.AddAttribute(54, ScopeId);
            builder.AddContent(55, string.Join(", ", res.RoomPreference.Select(rp => string.IsNullOrEmpty(rp.Name) ? rp.Id : rp.Name)));
            builder.CloseElement();
        }

        // Comparing with == false rather than negating means a deposit state that is neither true
        // nor false shows neither payment icon.
        if (res.PaymentRequired == true && res.PaymentDeposited == false)
        {
            builder.OpenElement(56, "i");
            builder.AddAttribute(57, "class", "mdi mdi-credit-card-clock-outline");
            builder.AddAttribute(58, "title", L["BpBlock_WaitingForCreditCard"]);
            builder.AddAttribute(59, "style", "color: darkorange;");
            builder.AddAttribute(60, ScopeId);
            builder.CloseElement();
        }

        if (res.PaymentRequired == true && res.PaymentDeposited == true)
        {
            builder.OpenElement(61, "i");
            builder.AddAttribute(62, "class", "mdi mdi-credit-card-outline");
            builder.AddAttribute(63, "style", "color: white;");
            builder.AddAttribute(64, ScopeId);
            builder.CloseElement();
        }

        // These icons need both the admin switch and the reservation flag. A missing AdminSettings
        // counts as switched off.
        if (AdminSettings?.ShowOnlineSymbolInReservationBar == true && res.IsOnlineReservation == true)
        {
            builder.OpenElement(65, "i");
            builder.AddAttribute(66, "class", "mdi mdi-cloud-outline");
            builder.AddAttribute(67, "style", "color: white;");
            builder.AddAttribute(68, "title", L["BpBlock_OnlineReservation"]);
            builder.AddAttribute(69, ScopeId);
            builder.CloseElement();
        }

        if (AdminSettings?.ShowFunctionInReservationBar == true && res.HasFunction == true)
        {
            builder.OpenElement(70, "i");
            builder.AddAttribute(71, "class", "mdi mdi-clipboard-text-outline");
            builder.AddAttribute(72, "style", "color: white;");
            builder.AddAttribute(73, "title", L["BpBlock_HasFunction"]);
            builder.AddAttribute(74, ScopeId);
            builder.CloseElement();
        }

        // The single check appears once the notification is sent and until reconfirmation,
        // whatever the settings say.
        if (res.NotificationSent == true && res.ReservationReconfirmed == false)
        {
            builder.OpenElement(75, "i");
            builder.AddAttribute(76, "class", "mdi mdi-check");
            builder.AddAttribute(77, "style", "color: white;");
            builder.AddAttribute(78, "title", L["BpBlock_Confirmed"]);
            builder.AddAttribute(79, ScopeId);
            builder.CloseElement();
        }

        // Once reconfirmed, the single check disappears. With this switch off, a reconfirmed
        // reservation shows no confirmation icon at all.
        if (AdminSettings?.ShowReconfirmInReservationBar == true && res.ReservationReconfirmed == true && res.NotificationSent == true)
        {
            builder.OpenElement(80, "i");
            builder.AddAttribute(81, "class", "mdi mdi-check-all");
            builder.AddAttribute(82, "style", "color: white;");
            builder.AddAttribute(83, "title", L["BpBlock_Reconfirmed"]);
            builder.AddAttribute(84, ScopeId);
            builder.CloseElement();
        }

        // The else-if chain shows at most one series icon: first beats last, and last beats plain
        // membership.
        if (res.IsStartOfSeries == true)
        {
            builder.OpenElement(85, "i");
            builder.AddAttribute(86, "class", "fa fa-play");
            builder.AddAttribute(87, "style", "color: white;");
            builder.AddAttribute(88, "title", L["BpBlock_FirstOfSeries"]);
            builder.AddAttribute(89, ScopeId);
            builder.CloseElement();
        }
        else if (res.IsLastOfSeries == true)
        {
            builder.OpenElement(90, "i");
            builder.AddAttribute(91, "class", "fa fa-forward-fast");
            builder.AddAttribute(92, "style", "color: white;");
            builder.AddAttribute(93, "title", L["BpBlock_LastOfSeries"]);
            builder.AddAttribute(94, ScopeId);
            builder.CloseElement();
        }
        else if (res.IsPartOfSeries == true)
        {
            builder.OpenElement(95, "i");
            builder.AddAttribute(96, "class", "fa fa-forward");
            builder.AddAttribute(97, "style", "color: white;");
            builder.AddAttribute(98, "title", L["BpBlock_SeriesReservation"]);
            builder.AddAttribute(99, ScopeId);
            builder.CloseElement();
        }

        builder.CloseElement();

        // Farbmarkierungen
        if (res.Flags?.Any(f => !string.IsNullOrWhiteSpace(f.Color)) == true)
        {
            builder.OpenElement(100, "div");
            builder.AddAttribute(101, "class", "blk-flags");
            builder.AddAttribute(102, ScopeId);
            foreach (var flag in res.Flags.Where(f => !string.IsNullOrWhiteSpace(f.Color)))
            {
                builder.OpenElement(103, "span");
                builder.AddAttribute(104, "class", "flagdot");
                builder.AddAttribute(105, "style", "background-color:" + flag.Color);
                builder.AddAttribute(106, "title", flag.Label);
                builder.AddAttribute(107, ScopeId);
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        // Closes the outer bar div opened first in this method.
        builder.CloseElement();
    }
}
