using Microsoft.AspNetCore.Components;
using ValreFen.Components.Helper;
using ValreFen.Components.Services;
using ValreFen.Utils;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin
{
    public partial class AdmEmployees : ComponentBase
    {
        [Inject] private LocalizationService L { get; set; } = null!;
        [Inject] private AppUtils AppUtils { get; set; } = null!;

        private ObveVik.Api.AdminApi AdminApi = new();
        private List<ResAdminEmployee> EmployeeList = new();
        private string nameFilter = "";
        private string sortColumn = "Role";
        private bool sortAscending = true;

        private LoadMonitor IsLoading;
        private AdmEditEmployeeModal employeeModal;

        protected override void OnInitialized()
        {
            IsLoading = new LoadMonitor(StateHasChanged);
        }

        protected override async Task OnInitializedAsync()
        {
            await LoadEmployees();
        }

        /// <summary>
        /// Loads employees from the backend and updates the UI state.
        /// </summary>
        private async Task LoadEmployees()
        {
            
            // Keys already shown are kept by employee Id so a reload that returns an employee
            // without a key still shows the login-key icon; employees with no Id are skipped.
            var previousApiKeys = EmployeeList
                .Where(e => e.Id != null && !string.IsNullOrEmpty(e.ApiKey))
                .ToDictionary(e => e.Id.Value, e => e.ApiKey);
            
            using (IsLoading.Begin())
            {
                // A null result from the call leaves an empty list, so the empty-state message
                // shows instead of a failure.
                EmployeeList = await AppUtils.ApiCall(async () => await AdminApi.GetAdminEmployeesAsync()) ?? [];
            }

            foreach (var employee in EmployeeList)
            {
                // A key from the backend always wins; the remembered key only fills an empty one.
                if (string.IsNullOrEmpty(employee.ApiKey))
                    if (employee.Id != null && previousApiKeys.TryGetValue(employee.Id.Value, out var key))
                        employee.ApiKey = key;
            }
            
            StateHasChanged();
        }

        /// <summary>
        /// Opens the employee edit modal and reloads the list when it returns a result.
        /// </summary>
        /// <param name="existing">Existing employee to edit, or null to add new.</param>
        private async Task ShowEmployeeModal(ResAdminEmployee? existing = null)
        {
            // Only a non-null result from the dialog triggers a reload; a cancelled dialog leaves
            // the list as it is.
            if (await employeeModal.Show(existing) != null)
            {
                // delay needed to allow backend time to update employee data:
                await Task.Delay(500);
                await LoadEmployees();
            }
        }

        /// <summary>
        /// Refreshes the employee list after new employee is saved.
        /// </summary>
        /// <param name="emp">The saved employee.</param>
        private async Task OnEmployeeSaved(ResAdminEmployee emp)
        {
            // Waits briefly before reloading so the backend has time to store the saved employee.
            await Task.Delay(300);
            await LoadEmployees();
        }

        /// <summary>
        /// Toggles sort column/direction.
        /// </summary>
        /// <param name="column">Column name to sort by.</param>
        private void ApplySort(string column)
        {
            if (sortColumn == column) sortAscending = !sortAscending;
            else { sortColumn = column; sortAscending = true; }
        }

        /// <summary>
        /// Filters employees by name or role and sorts them by permission, then last name.
        /// </summary>
        private IEnumerable<ResAdminEmployee> FilteredEmployeeList
        {
            get
            {
                var filtered = EmployeeList.Where(e =>
                {
                    if (string.IsNullOrWhiteSpace(nameFilter))
                        return true;

                    // Matching ignores case and surrounding spaces, so "  ann " finds "Ann Berg".
                    var filter = nameFilter.Trim().ToLowerInvariant();
                    var fullName = $"{e.Firstname} {e.Lastname}".ToLowerInvariant();
                    // The search also matches the shown role label, so typing a role name lists
                    // everyone with that role.
                    var roleLabel = EmployeeRoles.GetLabel(e.Permission).ToLowerInvariant();

                    return fullName.Contains(filter) || roleLabel.Contains(filter);
                }
                );

                // Permission level sorts first and surname only orders within one level;
                // sortColumn and sortAscending are not read here.
                return filtered
                    .OrderBy(e => e.Permission)
                    .ThenBy(e => e.Lastname);
            }
        }
    }
}
