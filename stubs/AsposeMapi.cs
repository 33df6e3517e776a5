// Stand-in for the paid mail library's MAPI items (message, contact, calendar, task, attachment).
using System;

namespace Aspose.Email.Mapi
{
    public class MapiMessage
    {
    }

    public class MapiTask
    {
    }

    public class MapiAttachment
    {
    }

    public class MapiContactName
    {
        public string DisplayNamePrefix { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Generation { get; set; }
    }

    public class MapiContactWork
    {
        public string CompanyName { get; set; }
        public string DepartmentName { get; set; }
        public string Title { get; set; }
    }

    public class MapiContactAddress
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string StateOrProvince { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    public class MapiContactAddresses
    {
        public MapiContactAddress WorkAddress { get; set; }
        public MapiContactAddress HomeAddress { get; set; }
    }

    public class MapiContactElectronicAddress
    {
        public string EmailAddress { get; set; }
        public string FaxNumber { get; set; }
    }

    public class MapiContactElectronicAddresses
    {
        public MapiContactElectronicAddress BusinessFax { get; set; }
        public MapiContactElectronicAddress Email1 { get; set; }
    }

    public class MapiContactTelephones
    {
        public string BusinessTelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
    }

    public class MapiContactPersonal
    {
        public string Gender { get; set; }
        public string Notes { get; set; }
    }

    public class MapiContact
    {
        public MapiContactName NameInfo { get; set; }
        public MapiContactWork ProfessionalInfo { get; set; }
        public MapiContactAddresses PhysicalAddresses { get; set; }
        public MapiContactElectronicAddresses ElectronicAddresses { get; set; }
        public MapiContactTelephones Telephones { get; set; }
        public MapiContactPersonal PersonalInfo { get; set; }
    }

    public class MapiCalendar
    {
        public string Subject { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool IsAllDay { get; set; }
        public bool ReminderSet { get; set; }
        public string ReminderFileParameter { get; set; }
        public string Billing { get; set; }
        public string[] Categories { get; set; }
        public string Location { get; set; }
        public string Mileage { get; set; }
    }
}
