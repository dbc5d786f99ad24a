using ObveVik.Model;

namespace Basismodul;

/// <summary>The /admin endpoints of the settings screens.</summary>
public static partial class Server
{
    static void MapAdmin(WebApplication app, Store s, Func<HttpContext, Gastro> G, Func<HttpContext, int?> User, Action<HttpContext, object> Raise)
    {
        // create / {id}/update / {id}/delete of a list whose entries carry an int Id.
        void Crud<TReq, TRes>(string one, Func<Gastro, List<TRes>> list, Func<HttpContext, TRes, object> result, Func<object> evt, Action<Gastro, TRes> saved = null, bool delete = true)
        {
            TRes Get(HttpContext c, int id) => list(G(c)).FirstOrDefault(e => ((dynamic)e).Id == id);
            app.MapPost($"/admin/{one}/create", async (HttpContext c) =>
            {
                var x = Map<TRes>(await Body<TReq>(c));
                ((dynamic)x).Id = G(c).NextId();
                list(G(c)).Add(x);
                saved?.Invoke(G(c), x);
                Raise(c, evt());
                return J(result(c, x));
            });
            app.MapPost($"/admin/{one}/{{id:int}}/update", async (HttpContext c, int id) =>
            {
                if (Get(c, id) is not { } x) return J(Fail("not_found"));
                Merge(x, await Body<TReq>(c));
                saved?.Invoke(G(c), x);
                Raise(c, evt());
                return J(result(c, x));
            });
            if (delete)
                app.MapPost($"/admin/{one}/{{id:int}}/delete", (HttpContext c, int id) =>
                {
                    if (Get(c, id) is not { } x) return J(Fail("not_found"));
                    list(G(c)).Remove(x);
                    Raise(c, evt());
                    return J(Ok());
                });
        }
        bool Future(ResReservation r) => string.CompareOrdinal(r.Date, Today) >= 0;
        ResAdminAffectedReservations Affected(Gastro g, int? tableId, Func<ResReservation, bool> uses)
        {
            var hit = g.Reservations.Where(r => r.Type != "canceled" && uses(r)).ToList();
            return new ResAdminAffectedReservations { TableId = tableId, ReservationCount = hit.Count, FutureReservationCount = hit.Count(Future) };
        }
        bool UsesTable(ResReservation r, int? id) => r.Tables.Concat(r.TablesAlternative).Any(t => t.IdSelretor == id);
        void DropTable(Gastro g, ResAdminTable t)
        {
            foreach (var room in g.Rooms)
            {
                room.Tables.Remove(t);
                room.TableCombinations.RemoveAll(k => k.Tables.Any(x => x.Id == t.Id));
            }
            foreach (var r in g.Reservations)
            {
                r.Tables.RemoveAll(x => x.IdSelretor == t.Id);
                r.TablesAlternative.RemoveAll(x => x.IdSelretor == t.Id);
            }
        }
        ResAdminTable TableById(Gastro g, int? id) => g.Tables.FirstOrDefault(t => t.Id == id);
        // Reservations show a copy of their tables' and flags' names: keep them current.
        void Refresh(Gastro g)
        {
            foreach (var r in g.Reservations)
            {
                r.Tables = r.Tables.Select(t => g.Table(t.Id)).Where(t => t != null).ToList();
                r.TablesAlternative = r.TablesAlternative.Select(t => g.Table(t.Id)).Where(t => t != null).ToList();
                r.Flags = r.Flags.Select(f => g.Flags.FirstOrDefault(x => x.Id == f.Id)).Where(f => f != null).Select(ToFlag).ToList();
            }
        }

        // ---- Gastronomy, settings, communication, widget, place cards ----
        app.MapGet("/admin/gastronomy", (HttpContext c) => J(G(c).Admin));
        app.MapPost("/admin/gastronomy/update", async (HttpContext c) =>
        {
            var g = G(c);
            Merge(g.Admin, await Body<ResAdminGastronomy>(c));
            (g.Info.Name, g.Info.Email, g.Info.Phone, g.Info.Country) = (g.Admin.Name, g.Admin.Email, g.Admin.Phone, g.Admin.Country);
            Raise(c, new EvtSettings());
            return J(new ResAdminGastronomyChange { Success = true });
        });
        app.MapGet("/admin/settings", (HttpContext c) => J(G(c).Settings));
        app.MapPost("/admin/settings/update", async (HttpContext c) =>
        {
            Merge(G(c).Settings, await Body<ReqAdminSettings>(c));
            Raise(c, new EvtSettings());
            return J(G(c).Settings);
        });
        app.MapGet("/admin/communication_settings", (HttpContext c) => J(G(c).Communication));
        app.MapPost("/admin/communication_settings/update", async (HttpContext c) =>
        {
            // The SMS api key is for the SMS gateway, which is not rebuilt: it is not kept.
            Merge(G(c).Communication, Map<AdminCommunicationSettings>(await Body<ReqAdminCommunicationSettings>(c)));
            Raise(c, new EvtSettings());
            return J(G(c).Communication);
        });
        ResAdminWidgetSettings Widget(HttpContext c, int language) =>
            new() { Language = language, Settings = G(c).Widget.TryGetValue(language, out var w) ? w : G(c).Widget[language] = new AdminWidgetSettings() };
        app.MapGet("/admin/widget_settings", (HttpContext c, int? language) => J(Widget(c, language ?? 1)));
        app.MapPost("/admin/widget_settings/update", async (HttpContext c, int? language) =>
        {
            var w = Widget(c, language ?? 1);
            Merge(w.Settings, await Body<ReqAdminWidgetSettings>(c));
            Raise(c, new EvtSettings());
            return J(w);
        });
        app.MapGet("/admin/place_card_print_settings", (HttpContext c) => J(G(c).PlaceCard));
        app.MapPost("/admin/place_card_print_settings/update", async (HttpContext c) =>
        {
            Merge(G(c).PlaceCard, await Body<ReqPlaceCardPrintSettings>(c));
            return J(G(c).PlaceCard);
        });

        // ---- Employees (listed; the app has no screen that creates them) ----
        app.MapGet("/admin/employees", (HttpContext c) => J(G(c).Employees.Select(e => new ResAdminEmployee { Id = e.Id, Firstname = e.Firstname, Lastname = e.Lastname, Permission = 0 })));

        // ---- Flags ----
        Crud<ReqAdminFlag, ResAdminFlag>("flag", g => g.Flags, (c, _) => new ResAdminFlagChange { Success = true, Flags = G(c).Flags.OrderBy(f => f.Order).ToList() },
            () => new EvtFlags(), (g, _) => Refresh(g), delete: false);
        app.MapGet("/admin/flags", (HttpContext c) => J(G(c).Flags.OrderBy(f => f.Order)));
        app.MapPost("/admin/flag/{id:int}/delete", (HttpContext c, int id, bool? dry) =>
        {
            var g = G(c);
            if (g.Flags.FirstOrDefault(f => f.Id == id) is not { } flag) return J(Fail("not_found"));
            var affected = Affected(g, null, r => r.Flags.Any(f => f.Id == id));
            if (dry != true)
            {
                g.Flags.Remove(flag);
                Refresh(g);
                Raise(c, new EvtFlags());
            }
            return J(new ResAdminFlagChange { Success = true, Flags = g.Flags.OrderBy(f => f.Order).ToList(), AffectedReservations = affected });
        });

        // ---- Rooms, tables, combinations ----
        Crud<ReqAdminRoom, ResAdminRoom>("room", g => g.Rooms, (c, x) => new ResAdminRoomChange { Success = true, Room = x }, () => new EvtRoomsAndTables(),
            (g, x) => { x.Tables ??= new(); x.TableCombinations ??= new(); }, delete: false);
        app.MapGet("/admin/rooms", (HttpContext c) => J(G(c).Rooms.OrderBy(r => r.Order)));
        app.MapPost("/admin/room/{id:int}/delete", (HttpContext c, int id, bool? only_check) =>
        {
            var g = G(c);
            if (g.Rooms.FirstOrDefault(r => r.Id == id) is not { } room) return J(Fail("not_found"));
            var tables = room.Tables.Select(t => Affected(g, t.Id, r => UsesTable(r, t.Id))).ToList();
            var info = new ResAdminRoomDeleteInfo
            {
                TotalReservations = tables.Sum(t => t.ReservationCount), TotalFutureReservations = tables.Sum(t => t.FutureReservationCount),
                AffectedCombinations = room.TableCombinations.Count, TableList = tables,
            };
            if (only_check != true)
            {
                foreach (var t in room.Tables.ToList()) DropTable(g, t);
                g.Rooms.Remove(room);
                Raise(c, new EvtRoomsAndTables());
            }
            return J(new ResAdminRoomDeleteChange { Success = true, Changes = info });
        });
        void PlaceTable(Gastro g, ResAdminTable t)
        {
            foreach (var room in g.Rooms) room.Tables.Remove(t);
            g.Rooms.FirstOrDefault(r => r.Id == t.RoomId)?.Tables.Add(t);
            Refresh(g);
        }
        app.MapPost("/admin/table/create", async (HttpContext c) =>
        {
            var t = Map<ResAdminTable>(await Body<ReqAdminTable>(c));
            if (G(c).Rooms.All(r => r.Id != t.RoomId)) return J(Fail("room_not_found"));
            t.Id = G(c).NextId();
            PlaceTable(G(c), t);
            Raise(c, new EvtRoomsAndTables());
            return J(Ok());
        });
        app.MapPost("/admin/table/{id:int}/update", async (HttpContext c, int id) =>
        {
            if (TableById(G(c), id) is not { } t) return J(Fail("not_found"));
            Merge(t, await Body<ReqAdminTable>(c));
            PlaceTable(G(c), t);
            Raise(c, new EvtRoomsAndTables());
            return J(Ok());
        });
        app.MapPost("/admin/table/{id:int}/delete", (HttpContext c, int id, bool? dry) =>
        {
            var g = G(c);
            if (TableById(g, id) is not { } t) return J(Fail("not_found"));
            var change = new ResAdminTableDeleteChange
            {
                Success = true, AffectedCombinations = g.Rooms.Sum(r => r.TableCombinations.Count(k => k.Tables.Any(x => x.Id == id))),
                AffectedReservations = Affected(g, id, r => UsesTable(r, id)),
            };
            if (dry != true)
            {
                DropTable(g, t);
                Raise(c, new EvtRoomsAndTables());
            }
            return J(change);
        });
        ResAdminTableCombination Combination(Gastro g, int id) => g.Rooms.SelectMany(r => r.TableCombinations).FirstOrDefault(k => k.Id == id);
        void SetCombination(Gastro g, ResAdminTableCombination k, ReqAdminTableCombination q)
        {
            Merge(k, new ReqAdminTableCombination { MinCapacity = q.MinCapacity, MaxCapacity = q.MaxCapacity, Priority = q.Priority, Active = q.Active });
            if (q.TableIds != null) k.Tables = q.TableIds.Select(id => TableById(g, id)).Where(t => t != null).ToList();
            foreach (var room in g.Rooms) room.TableCombinations.Remove(k);
            (g.Rooms.FirstOrDefault(r => r.Id == q.RoomId) ?? g.Rooms.FirstOrDefault(r => r.Tables.Any(t => k.Tables.Contains(t))))?.TableCombinations.Add(k);
        }
        app.MapPost("/admin/table_combination/create", async (HttpContext c) =>
        {
            var k = new ResAdminTableCombination { Id = G(c).NextId(), Tables = new() };
            SetCombination(G(c), k, await Body<ReqAdminTableCombination>(c));
            Raise(c, new EvtRoomsAndTables());
            return J(Ok());
        });
        app.MapPost("/admin/table_combination/{id:int}/update", async (HttpContext c, int id) =>
        {
            if (Combination(G(c), id) is not { } k) return J(Fail("not_found"));
            SetCombination(G(c), k, await Body<ReqAdminTableCombination>(c));
            Raise(c, new EvtRoomsAndTables());
            return J(Ok());
        });
        app.MapPost("/admin/table_combination/{id:int}/delete", (HttpContext c, int id) =>
        {
            if (Combination(G(c), id) is not { } k) return J(Fail("not_found"));
            foreach (var room in G(c).Rooms) room.TableCombinations.Remove(k);
            Raise(c, new EvtRoomsAndTables());
            return J(Ok());
        });
        // Tables of a cash register interface: none is connected here.
        app.MapGet("/admin/external_tables", () => J(new List<ResAdminExtTable>()));

        // ---- Hotel units and rooms ----
        Crud<ReqAdminHotelUnit, ResAdminHotelUnit>("hotel_unit", g => g.HotelUnits, (c, x) => new ResAdminHotelUnitChange { Success = true, HotelUnit = x },
            () => new EvtSettings(), (g, x) => x.HotelRooms ??= new());
        app.MapGet("/admin/hotel_units", (HttpContext c) => J(G(c).HotelUnits.OrderBy(u => u.Order)));
        ResAdminHotelRoom HotelRoom(Gastro g, int id) => g.HotelUnits.SelectMany(u => u.HotelRooms).FirstOrDefault(h => h.Id == id);
        void PlaceHotelRoom(Gastro g, ResAdminHotelRoom h)
        {
            foreach (var u in g.HotelUnits) u.HotelRooms.Remove(h);
            g.HotelUnits.FirstOrDefault(u => u.Id == h.UnitId)?.HotelRooms.Add(h);
        }
        app.MapPost("/admin/hotel_room/create", async (HttpContext c) =>
        {
            var h = Map<ResAdminHotelRoom>(await Body<ReqAdminHotelRoom>(c));
            if (G(c).HotelUnits.All(u => u.Id != h.UnitId)) return J(new ResAdminHotelRoomChange { Success = false, ErrorMessage = "unit_not_found" });
            h.Id = G(c).NextId();
            PlaceHotelRoom(G(c), h);
            Raise(c, new EvtSettings());
            return J(new ResAdminHotelRoomChange { Success = true, HotelRoom = h });
        });
        app.MapPost("/admin/hotel_room/{id:int}/update", async (HttpContext c, int id) =>
        {
            if (HotelRoom(G(c), id) is not { } h) return J(new ResAdminHotelRoomChange { Success = false, ErrorMessage = "not_found" });
            Merge(h, await Body<ReqAdminHotelRoom>(c));
            PlaceHotelRoom(G(c), h);
            Raise(c, new EvtSettings());
            return J(new ResAdminHotelRoomChange { Success = true, HotelRoom = h });
        });
        app.MapPost("/admin/hotel_room/{id:int}/delete", (HttpContext c, int id) =>
        {
            if (HotelRoom(G(c), id) is not { } h) return J(Fail("not_found"));
            foreach (var u in G(c).HotelUnits) u.HotelRooms.Remove(h);
            Raise(c, new EvtSettings());
            return J(Ok());
        });

        // ---- List print profiles ----
        Crud<ReqAdminListPrintProfile, ResAdminListPrintProfile>("list_print_profile", g => g.PrintProfiles,
            (c, x) => new ResAdminListPrintProfileChange { Success = true, PrintProfile = x }, () => new EvtSettings());
        app.MapGet("/admin/list_print_profiles", (HttpContext c) => J(G(c).PrintProfiles.OrderBy(p => p.Order)));
        app.MapGet("/admin/list_print_columns", () => J(new[] { "Uhrzeit", "Name", "Personen", "Tische", "Raum", "Telefon", "E-Mail", "Notiz", "Markierungen", "Firma", "Hotelzimmer", "Status" }
            .Select((n, i) => new ResAdminListPrintColumn { Id = i + 1, PrintColumnName = n })));

        // ---- Notification templates and texts, text variables, preview ----
        Crud<ReqAdminNotificationTemplate, ResAdminNotificationTemplate>("notification_template", g => g.Templates,
            (c, x) => new ResAdminNotificationTemplateChange { Success = true }, () => new EvtSettings(), (g, x) => x.TemplateTexts ??= new());
        app.MapGet("/admin/notification_templates", (HttpContext c) => J(G(c).Templates));
        app.MapGet("/admin/notification_texts", (HttpContext c, int? language) => J(G(c).Texts.Where(t => language == null || t.Language == language)));
        app.MapPost("/admin/notification_text/update", async (HttpContext c) =>
        {
            var q = await Body<ReqAdminNotificationText>(c);
            G(c).Texts.RemoveAll(t => t.Type == q.Type && t.Language == q.Language);
            G(c).Texts.Add(Map<ResAdminNotificationText>(q));
            Raise(c, new EvtSettings());
            return J(Ok());
        });
        app.MapGet("/admin/text_variables", (int? language) => J(Variables.Select(v => new ResAdminTextVariable { Name = v.name, Description = v.description })));
        app.MapPost("/admin/text_preview", async (HttpContext c) =>
        {
            var q = await Body<ReqAdminTextPreview>(c);
            return J(new ResTextPreview { Message = Preview(G(c), G(c).Reservations.FirstOrDefault(r => r.Id == q.IdReservation), q.Message) });
        });

        // ---- Phone area codes ----
        void OneDefault(Gastro g, ResAdminPhoneAreaCode x)
        {
            if (x.IsDefault == true)
                foreach (var a in g.AreaCodes) a.IsDefault = a == x;
        }
        Crud<ReqAdminPhoneAreaCode, ResAdminPhoneAreaCode>("phone_area_code", g => g.AreaCodes, (c, x) => Ok(), () => new EvtPhoneAreaCodes(), OneDefault);
        app.MapGet("/admin/phone_area_codes", (HttpContext c) => J(G(c).AreaCodes.OrderBy(a => a.Order)));
        app.MapPost("/admin/default_phone_area_code/update", async (HttpContext c) =>
        {
            var code = (await Body<ReqDefaultPhoneAreaCode>(c)).PhoneAreaCode;
            if (G(c).AreaCodes.FirstOrDefault(a => a.PhoneAreaCode == code) is not { } x) return J(Fail("not_found"));
            x.IsDefault = true;
            OneDefault(G(c), x);
            Raise(c, new EvtPhoneAreaCodes());
            return J(Ok());
        });

        // ---- Opening hours: general periods (valid from a date on) and special days ----
        List<ResAdminReservationTime> Times(Gastro g, IEnumerable<ReqAdminReservationTime> entries) =>
            (entries ?? []).Select(e => { var t = Map<ResAdminReservationTime>(e); t.Id = g.NextId(); return t; }).ToList();
        void SetPeriod(Gastro g, string from, List<ResAdminReservationTime> times)
        {
            g.GeneralTimes.RemoveAll(p => p.FromDate == from);
            g.GeneralTimes.Add(new ResAdminGeneralReservationTime { FromDate = from, Times = times });
        }
        app.MapGet("/admin/general_reservation_times", (HttpContext c, bool? include_past) =>
        {
            var current = G(c).GeneralTimes.Where(p => string.CompareOrdinal(p.FromDate, Today) <= 0).MaxBy(p => p.FromDate);
            return J(G(c).GeneralTimes.Where(p => include_past == true || p == current || string.CompareOrdinal(p.FromDate, Today) > 0).OrderBy(p => p.FromDate));
        });
        // From start_date on (without one: the hours in force today); with an end date the hours
        // in force before come back the day after.
        app.MapPost("/admin/general_reservation_time", async (HttpContext c) =>
        {
            var g = G(c);
            var q = await Body<ReqAdminGeneralReservationTimeChanges>(c);
            q.StartDate ??= g.GeneralTimes.Where(p => string.CompareOrdinal(p.FromDate, Today) <= 0).MaxBy(p => p.FromDate)?.FromDate ?? Today;
            if (q.EndDate != null)
            {
                var after = DateTime.Parse(q.EndDate).AddDays(1).ToString("yyyy-MM-dd");
                var before = g.GeneralTimes.Where(p => string.CompareOrdinal(p.FromDate, after) <= 0).MaxBy(p => p.FromDate);
                if (g.GeneralTimes.All(p => p.FromDate != after))
                    SetPeriod(g, after, Map<List<ResAdminReservationTime>>(before?.Times) ?? new());
            }
            SetPeriod(g, q.StartDate, Times(g, q.Entries));
            Raise(c, new EvtSettings());
            return J(new ResAdminGeneralReservationTimeChange { Success = true });
        });
        app.MapPost("/admin/general_reservation_times/{from_date}/update", async (HttpContext c, string from_date) =>
        {
            SetPeriod(G(c), from_date, Times(G(c), (await Body<ReqAdminGeneralReservationTime>(c)).Times));
            Raise(c, new EvtSettings());
            return J(Ok());
        });
        app.MapPost("/admin/general_reservation_times/{from_date}/delete", (HttpContext c, string from_date) =>
        {
            if (G(c).GeneralTimes.RemoveAll(p => p.FromDate == from_date) == 0) return J(Fail("not_found"));
            Raise(c, new EvtSettings());
            return J(Ok());
        });
        void SetSpecial(Gastro g, string date, IEnumerable<ReqAdminReservationTime> entries)
        {
            g.SpecialTimes.RemoveAll(d => d.Date == date);
            g.SpecialTimes.Add(new ResAdminSpecialReservationTime { Date = date, Times = Times(g, entries) });
        }
        app.MapGet("/admin/special_reservation_times", (HttpContext c, bool? include_past) =>
            J(G(c).SpecialTimes.Where(d => include_past == true || string.CompareOrdinal(d.Date, Today) >= 0).OrderBy(d => d.Date)));
        async Task<IResult> SpecialChange(HttpContext c)
        {
            var q = await Body<ReqAdminSpecialReservationTimeChanges>(c);
            if (q.Date == null) return J(new ResAdminSpecialReservationTimeChange { Success = false, ErrorMessage = "date_missing" });
            SetSpecial(G(c), q.Date, q.Entries);
            Raise(c, new EvtSettings());
            return J(new ResAdminSpecialReservationTimeChange { Success = true });
        }
        app.MapPut("/admin/special_reservation_time_change", (Func<HttpContext, Task<IResult>>)SpecialChange);
        app.MapPost("/admin/special_reservation_time_change/special", (Func<HttpContext, Task<IResult>>)SpecialChange);
        app.MapPost("/admin/special_reservation_times/{date}/update", async (HttpContext c, string date) =>
        {
            SetSpecial(G(c), date, (await Body<ReqAdminSpecialReservationTimes>(c)).Times);
            Raise(c, new EvtSettings());
            return J(Ok());
        });
        app.MapPost("/admin/special_reservation_times/{date}/delete", (HttpContext c, string date) =>
        {
            if (G(c).SpecialTimes.RemoveAll(d => d.Date == date) == 0) return J(Fail("not_found"));
            Raise(c, new EvtSettings());
            return J(Ok());
        });

        // ---- Times of day ----
        app.MapGet("/admin/times_of_day", (HttpContext c) => J(G(c).TimesOfDay));
        app.MapPost("/admin/time_of_day/{id:int}/update", async (HttpContext c, int id) =>
        {
            if (G(c).TimesOfDay.FirstOrDefault(t => t.Id == id) is not { } t) return J(Fail("not_found"));
            Merge(t, await Body<ReqAdminTimeOfDay>(c));
            Raise(c, new EvtSettings());
            return J(Ok());
        });

        // ---- Online limits (week days and specific days) ----
        app.MapGet("/admin/online_lock", (HttpContext c) => J(G(c).OnlineLock));
        app.MapPost("/admin/online_lock_days/update", async (HttpContext c) =>
        {
            var q = await Body<ReqAdminOnlineLockDays>(c);
            var l = G(c).OnlineLock;
            (l.Days, l.DefaultConcurrentValue, l.DefaultIncomingValue) = (q.Days ?? new(), q.DefaultConcurrentValue, q.DefaultIncomingValue);
            Raise(c, new EvtOnlineLimit());
            return J(Ok());
        });
        app.MapPost("/admin/online_lock_day/update", async (HttpContext c) =>
        {
            var day = (await Body<ReqAdminOnlineLockDay>(c)).Day;
            if (day?.Date == null) return J(Fail("date_missing"));
            G(c).OnlineLock.SpecificDays.RemoveAll(d => d.Date == day.Date);
            G(c).OnlineLock.SpecificDays.Add(day);
            Raise(c, new EvtOnlineLimit());
            return J(Ok());
        });
        app.MapPost("/admin/online_lock_day/{date}/delete", (HttpContext c, string date) =>
        {
            if (G(c).OnlineLock.SpecificDays.RemoveAll(d => d.Date == date) == 0) return J(Fail("not_found"));
            Raise(c, new EvtOnlineLimit());
            return J(Ok());
        });
    }
}
