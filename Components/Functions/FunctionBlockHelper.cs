using System.Text.Json;
using ObveVik.Model;

namespace ValreFen.Components.Functions
{
    public static class FunctionBlockHelper
    {
        /// <summary>
        /// Parse Data JSON string into dictionary
        /// </summary>
        public static Dictionary<string, string> ParseDataJson(ResFunctionBlock block)
        {
            if (block == null || string.IsNullOrEmpty(block.Data))
                return new Dictionary<string, string>();

            // Data that is malformed or not a string-to-string object yields an empty dictionary
            // instead of throwing. A following Set would then overwrite that data.
            try
            {
                return JsonSerializer.Deserialize<Dictionary<string, string>>(block.Data) ?? new Dictionary<string, string>();
            }
            catch
            {
                return new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Get a value from block Data JSON
        /// </summary>
        public static string GetBlockData(ResFunctionBlock block, string key)
        {
            // "eventType" lives on a block property, not in Data, so it is routed there on both
            // read and write.
            if (key == "eventType")
                return block.EventType ?? "";

            var data = ParseDataJson(block);
            return data.TryGetValue(key, out var val) ? val : "";
        }

        /// <summary>
        /// Set a value in block Data JSON
        /// </summary>
        public static void SetBlockData(ResFunctionBlock block, string key, string value)
        {
            if (key == "eventType")
            {
                block.EventType = value;
                return;
            }

            // This is a read-modify-write of the whole JSON, so other keys survive. Null values
            // are stored as "".
            var data = ParseDataJson(block);
            data[key] = value ?? "";
            block.Data = JsonSerializer.Serialize(data);
        }

        /// <summary>
        /// Get a bool from block data
        /// </summary>
        public static bool? GetBlockBool(ResFunctionBlock block, string key)
        {
            // "isPaid" is a block property and can return null. Data keys never return null; a
            // missing key gives false.
            if (key == "isPaid")
                return block.IsPaid;

            var data = ParseDataJson(block);
            // Only the text "true", in any case, counts as true. Any other stored text gives
            // false.
            return data.TryGetValue(key, out var val) ? val?.ToLower() == "true" : false;
        }

        /// <summary>
        /// Set a bool in block data
        /// </summary>
        public static void SetBlockBool(ResFunctionBlock block, string key, bool? value)
        {
            if (key == "isPaid")
            {
                block.IsPaid = value;
                return;
            }

            var data = ParseDataJson(block);
            // A null value is stored as "false", so a cleared flag reads back as false, not null.
            data[key] = value?.ToString()?.ToLower() ?? "false";
            block.Data = JsonSerializer.Serialize(data);
        }

        /// <summary>
        /// Check if block has meaningful content (for PDF/preview)
        /// </summary>
        public static bool HasContent(ResFunctionBlock block)
        {
            // Unknown block types never count as having content, so GetBlocksWithContent drops
            // them.
            return block.Type switch
            {
                "info" => !string.IsNullOrEmpty(block.Title)
                       || !string.IsNullOrEmpty(block.EventType)
                       || !string.IsNullOrEmpty(GetBlockData(block, "expectedGuests"))
                       || !string.IsNullOrEmpty(GetBlockData(block, "description")),
                "menu" or "timeline" or "drinks" or "equipment" => block.Items != null && block.Items.Any(i => !string.IsNullOrEmpty(i.Text) || !string.IsNullOrEmpty(i.Value)),
                "setup" => !string.IsNullOrEmpty(GetBlockData(block, "setupStyle")) || !string.IsNullOrEmpty(GetBlockData(block, "tableCount")),
                "decoration" => !string.IsNullOrEmpty(GetBlockData(block, "theme")) || GetBlockBool(block, "flowers") == true,
                "notes" => !string.IsNullOrEmpty(GetBlockData(block, "notes")),
                "billing" => block.TotalAmount > 0 || !string.IsNullOrEmpty(GetBlockData(block, "deposit")) || !string.IsNullOrEmpty(GetBlockData(block, "paymentMethod")),
                _ => false
            };
        }

        /// <summary>
        /// Get blocks that have content (filter out empty ones)
        /// </summary>
        public static List<ResFunctionBlock> GetBlocksWithContent(List<ResFunctionBlock>? blocks)
        {
            return blocks?.Where(HasContent).ToList() ?? new List<ResFunctionBlock>();
        }

        /// <summary>
        /// Format price value for display
        /// </summary>
        public static string FormatPrice(double? price)
        {
            // Zero displays as blank, the same as no price. Output always uses a dot and two
            // decimals, for example 12.5 becomes "12.50".
            if (price == null || price == 0) return "";
            return price.Value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parse a price string, normalizing comma to dot as decimal separator
        /// </summary>
        public static double? ParsePrice(string? value)
        {
            if (string.IsNullOrWhiteSpace(value)) return null;
            // The comma is swapped for a dot before parsing, so "12,50" gives 12.5. A value with
            // both separators, such as "1.234,5", becomes "1.234.5" and fails, which returns null.
            value = value.Replace(",", ".");
            if (double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var num))
                return num;
            return null;
        }

        /// <summary>
        /// Calculate total from block items (multiply price × value)
        /// </summary>
        public static double GetItemsTotal(ResFunctionBlock block)
        {
            if (block?.Items == null) return 0;
            return block.Items.Sum(i =>
            {
                // Value doubles as the quantity. Anything that does not parse as an int counts as
                // 1, for example price 4.5 with Value "3" gives 13.5.
                var quantity = int.TryParse(i.Value, out var v) ? v : 1;
                return (i.ItemPrice ?? 0) * quantity;
            });
        }

        /// <summary>
        /// Calculate grand total across all price blocks
        /// </summary>
        public static double GetGrandTotal(List<ResFunctionBlock> blocks)
        {
            if (blocks == null) return 0;

            double total = 0;
            // Sum from price blocks (menu, drinks, equipment)
            foreach (var block in blocks.Where(b => b.Type is "menu" or "drinks" or "equipment"))
            {
                total += GetItemsTotal(block);
            }
            // Or use the billing block total if set
            var billing = blocks.FirstOrDefault(b => b.Type == "billing");
            // A positive billing total replaces the summed item totals entirely; the two are not
            // added. Only the first billing block is used.
            if (billing?.TotalAmount > 0)
                return billing.TotalAmount.Value;

            return total;
        }

        /// <summary>
        /// Check if any block has pricing information
        /// </summary>
        public static bool HasAnyPrices(List<ResFunctionBlock> blocks)
        {
            if (blocks == null || !blocks.Any()) return false;
            foreach (var block in blocks.Where(b => b.Type is "menu" or "drinks" or "equipment"))
            {
                // Only positive item prices count, so zero-priced lists alone do not show pricing.
                if (block.Items?.Any(i => i.ItemPrice > 0) == true)
                    return true;
            }
            var billing = blocks.FirstOrDefault(b => b.Type == "billing");
            if (billing is { TotalAmount: > 0 }) return true;
            if (billing != null && !string.IsNullOrEmpty(GetBlockData(billing, "deposit"))) return true;
            return false;
        }

        /// <summary>
        /// Create a new empty block of the given type, with the event type if available
        /// </summary>
        public static ResFunctionBlock CreateBlock(string blockType, int sortOrder = 0, string? eventType = null)
        {
            var block = new ResFunctionBlock
            {
                Type = blockType ?? "",
                Title = "",
                EventType = eventType ?? "",
                SortOrder = sortOrder,
                Data = "",
                Items = new List<ResFunctionBlockItem>()
            };

            // Add one empty item by default for list-based blocks
            if (FunctionConfig.IsListBasedBlock(blockType))
            {
                block.Items.Add(new ResFunctionBlockItem
                {
                    ItemKey = "",
                    Value = "",
                    Text = ""
                });
            }

            return block;
        }

        /// <summary>
        /// Add an empty item to a list-based block
        /// </summary>
        public static void AddEmptyItem(ResFunctionBlock block)
        {
            // Items may be null on loaded blocks, so a list is created before adding.
            block.Items ??= new List<ResFunctionBlockItem>();
            block.Items.Add(new ResFunctionBlockItem
            {
                ItemKey = "",
                Value = "",
                Text = ""
            });
        }
    }
}
