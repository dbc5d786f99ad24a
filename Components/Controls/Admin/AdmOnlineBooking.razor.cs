/*
 * Admin online-booking component with injected localization; its active tab starts as "widget".
 */
using Microsoft.AspNetCore.Components;
using ValreFen.Components.Services;

namespace ValreFen.Components.Controls.Admin
{
    public partial class AdmOnlineBooking : ComponentBase
    {
        [Inject] private LocalizationService L { get; set; } = null!;

        private string activeTab = "widget";
    }
}
