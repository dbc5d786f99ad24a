using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ObveVik.Model;
using Xunit;

namespace ValreFen.Tests;

public class ModelJsonTests
{
    static ResReservation Booking() => new ResReservation(
        id: 7, date: "2026-12-14", startTime: "19:00", endTime: "21:00", numPeople: 4,
        contact: new ResContact { Id = "c1", LastName = "Huber", MobileAreaCode = "+43", Birthday = "1980-05-01" },
        tables: new List<ResTable> { new ResTable { Id = "t3", Name = "3", MaxCapacity = 4 } },
        flags: new List<ResFlag> { new ResFlag { Id = 2, Label = "VIP", Color = "#f00" } },
        roomPreference: new List<ResRoomInfo> { new ResRoomInfo { Id = "r1", Name = "Saal" } },
        functionBlocks: new List<ResFunctionBlock>
        {
            new ResFunctionBlock { Type = "menu", SortOrder = 0, TotalAmount = 12.5,
                Items = new List<ResFunctionBlockItem> { new ResFunctionBlockItem { ItemKey = "soup", Value = "2", ItemPrice = 6.25 } } }
        });

    [Fact]
    public void ReservationKeepsItsFieldsThroughJsonAndCopies()
    {
        var original = Booking();
        var json = JObject.Parse(JsonConvert.SerializeObject(original));

        Assert.Equal("19:00", (string?)json["start_time"]);
        Assert.Equal("Huber", (string?)json["contact"]?["last_name"]);
        Assert.Equal(6.25, (double?)json["function_blocks"]?[0]?["items"]?[0]?["item_price"]);
        // Unset fields are left out rather than sent as null.
        Assert.Null(json["note"]);
        Assert.Null(json["contact"]?["email"]);

        var back = JsonConvert.DeserializeObject<ResReservation>(json.ToString());
        Assert.Equal(original, back);

        // The editor compares a copy with the original to see unsaved changes.
        var copy = original.Copy();
        Assert.Equal(original, copy);
        Assert.Equal(original.Contact, copy.Contact);
        copy.Tables[0].Name = "4";
        copy.Contact.Note = "Allergie";
        Assert.NotEqual(original, copy);
        Assert.NotEqual(original.Contact, copy.Contact);
        Assert.Equal("3", original.Tables[0].Name);
    }

    [Fact]
    public void TextPreviewSendsMessageTypeAsNumberInBothForms()
    {
        var viaHelper = new ReqTextPreview(idReservation: 7, contentType: 1, idLanguage: 2, message: "Hallo {name}", isHtml: false);
        var viaInitializer = new ReqTextPreview
        {
            ReservationId = 7, MessageType = ReqTextPreview.MessageTypeEnum.Item1, Email = false, Language = 2, Message = "Hallo {name}"
        };

        var json = JsonConvert.SerializeObject(viaHelper);
        Assert.Equal(JsonConvert.SerializeObject(viaInitializer), json);
        Assert.Equal(1, (int?)JObject.Parse(json)["message_type"]);
        Assert.Equal(ReqTextPreview.MessageTypeEnum.Item1, JsonConvert.DeserializeObject<ReqTextPreview>(json)!.MessageType);
    }

    [Fact]
    public void RequestsBuiltByNameReachTheFieldsTheServerReads()
    {
        var sms = JObject.Parse(JsonConvert.SerializeObject(
            new ReqConfirmation(sendSmsNotification: true, confirmReservation: true, overrideExistingText: false, textSms: "Bis morgen")));
        Assert.True((bool?)sms["confirm"]);
        Assert.True((bool?)sms["send_sms"]);
        Assert.Equal("Bis morgen", (string?)sms["sms_text"]);
        Assert.Null(sms["send_email"]);

        var confirm = JObject.Parse(JsonConvert.SerializeObject(
            new ReqConfirmation(confirm: true, sms: false, email: true, smsText: null, emailText: "<p>Danke</p>")));
        Assert.True((bool?)confirm["send_email"]);
        Assert.Equal("<p>Danke</p>", (string?)confirm["email_text"]);

        var mail = JObject.Parse(JsonConvert.SerializeObject(new ReqSendMail(subject: "Feedback", message: "Text", to: "a@b.example")));
        Assert.Equal("Feedback", (string?)mail["subject"]);
        Assert.Equal("Text", (string?)mail["text"]);
        Assert.Equal("a@b.example", (string?)mail["recipient_email"]);
    }

    [Fact]
    public void EventPayloadsParseAsTheEventStreamSendsThem()
    {
        var moved = JsonConvert.DeserializeObject<EvtReservation>(
            "{\"client_id\":\"5d1c\",\"old_date\":\"2026-12-14\",\"new_date\":\"2026-12-15\"}")!;
        Assert.Equal("5d1c", moved.ClientId);
        Assert.Equal("2026-12-14", moved.OldDate);
        Assert.Equal("2026-12-15", moved.NewDate);

        var series = JsonConvert.DeserializeObject<EvtReservationSeries>("{\"dates\":[\"2026-12-14\",\"2026-12-21\"]}")!;
        Assert.Null(series.ClientId);
        Assert.Equal(new[] { "2026-12-14", "2026-12-21" }, series.Dates);

        var locks = JsonConvert.DeserializeObject<EvtOnlineLocks>("{\"date_from\":\"2026-12-24\",\"date_to\":null}")!;
        Assert.Equal("2026-12-24", locks.DateFrom);
        Assert.Null(locks.DateTo);
    }
}
