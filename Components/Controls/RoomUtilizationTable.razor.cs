/*
 * Computes the room counts and occupancy percentages shown in a Blazor table from the
 * RoomUtilization parameter. Room capacities come from AppUtils, and each percentage is sorted
 * into a low, medium or high class.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Linq;
using ValreFen.Components.Services;
using ObveVik.Model;

namespace ValreFen.Components.Controls
{
    public partial class RoomUtilizationTable : ComponentBase
    {
        [Parameter] public DateTime SelectedDate { get; set; }
        [Parameter] public ResStatisticsRoomUtilization RoomUtilization { get; set; }
        [Parameter] public bool IsLoading { get; set; }

        [Inject] LocalizationService L { get; set; }
        [Inject] AppUtils AppUtils { get; set; }

        private int CalculateTotalGuests()
        {
            // Returns 0 if the data is null or empty, and otherwise sums NumPeople over every room
            // of every item, with a null count taken as 0.
            return RoomUtilization?.Items?.Any() == true
                ? RoomUtilization.Items.SelectMany(item => item.Rooms).Sum(room => room.NumPeople ?? 0)
                : 0;
        }

        private string CalculateOccupancyClass(int occupancy)
        {
            // Under 80 gives low, 80 to 149 gives medium and 150 or more gives high, so 120 gives
            // medium.
            return occupancy < 80 ? "low" : occupancy < 150 ? "medium" : "high";
        }

        private string CalculateTotalOccupancyClass(int totalOccupancyPercentage)
        {
            return totalOccupancyPercentage < 80 ? "low" :
                   totalOccupancyPercentage < 150 ? "medium" : "high";
        }

        private int CalculateTotalOccupancyPercentage(ResStatisticsRoomUtilizationItem timeofday)
        {
            if (RoomUtilization?.Items == null || !RoomUtilization.Items.Any())
                return 0;

            // Capacity is summed over the first item's rooms only, so every item is divided by
            // that same total.
            int totalCapacity = RoomUtilization.Items.First().Rooms.Sum(r => AppUtils.GetRoomCapacity(r.RoomIdSelretor ?? 0));
            int totalOccupied = timeofday.Rooms.Sum(r => r.NumPeople ?? 0);

            // Integer division truncates, so 45 people over a capacity of 60 gives 75. A capacity
            // of 0 returns 0 instead of dividing by zero.
            return totalCapacity > 0 ? (totalOccupied * 100) / totalCapacity : 0;
        }

        private int GetRoomOccupancy(int RoomIdSelretor, ResStatisticsRoomUtilizationItem timeofday)
        {
            return timeofday.Rooms.FirstOrDefault(r => r.RoomIdSelretor == RoomIdSelretor)?.NumPeople ?? 0;
        }

        private int GetRoomOccupancyPercentage(int RoomIdSelretor, ResStatisticsRoomUtilizationItem timeofday)
        {
            int roomCapacity = AppUtils.GetRoomCapacity(RoomIdSelretor);
            int roomOccupancy = GetRoomOccupancy(RoomIdSelretor, timeofday);

            return roomCapacity > 0 ? (roomOccupancy * 100) / roomCapacity : 0;
        }
    }
}
