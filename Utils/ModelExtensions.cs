using ObveVik.Model;

namespace ValreFen.Utils;

/// <summary>
/// Umwandlungen zwischen Antwort- und Anfragemodellen des Basismoduls.
/// </summary>
public static class ModelExtensions
{
    /// <summary>Die bearbeitbaren Felder eines Kontakts als Anfrage (die Id geht im Pfad mit).</summary>
    public static ReqContact ToReqContact(this ResContact contact) => new ReqContact
    {
        Salutation = contact.Salutation,
        Title = contact.Title,
        FirstName = contact.FirstName,
        LastName = contact.LastName,
        CompanyName = contact.CompanyName,
        Email = contact.Email,
        MobileAreaCode = contact.MobileAreaCode,
        MobileNationalNumber = contact.MobileNationalNumber,
        Phone = contact.Phone,
        AddressStreet = contact.AddressStreet,
        AddressZip = contact.AddressZip,
        AddressCity = contact.AddressCity,
        AddressCountry = contact.AddressCountry,
        Birthday = contact.Birthday,
        LanguageCode = contact.LanguageCode,
        Note = contact.Note
    };

    /// <summary>Ein Raum als Raumwunsch einer Reservierung.</summary>
    public static ResRoomInfo ToResRoomInfo(this ResRoom room) => new ResRoomInfo
    {
        Id = room.Id,
        Name = room.Name
    };
}
