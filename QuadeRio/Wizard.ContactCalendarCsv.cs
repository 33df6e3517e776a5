/*
 * Turns an Aspose.Email MAPI contact or calendar item into one comma-separated data row held in a
 * string. Each method builds its row by appending to a single local string, one column at a time,
 * in a fixed order. Each property read sits in its own try block, so a missing object or failing
 * read writes an empty quoted field and the column stays in place. Text values have embedded
 * double quotes doubled before being wrapped in quotes. Columns with no source are written as bare
 * commas or fixed literals, and neither method adds a header or a line break.
 */
using System;
using Aspose.Email.Mapi;

namespace QuadeRio 
{
	public partial class Wizard : System.Windows.Forms.Form
	{
        /// <summary>
        /// Builds one comma-separated row for a contact with 78 columns in a fixed order. Every
        /// column ends with a comma, so the row itself ends with one. Values read from the contact
        /// are wrapped in double quotes, with each double quote inside them doubled, and columns
        /// this method never fills are bare commas.
        /// Adding, removing or reordering a line shifts every later column against the header.
        /// </summary>
        private string GetContactCsvRow(MapiContact contact)
        {
            // Starts empty and grows by concatenation, so any exception that escapes to the outer
            // catch returns whatever columns were already built, which can be a shorter row than
            // normal.
            string tablevalues = string.Empty;
            try
            {
                // Kept as chars and turned into strings on every append, so each column is quote,
                // value, quote, comma, or just a comma for an unfilled column.
                char quote = '"';
                char comma = ',';

                // NameInfo is read again on each line, so if it is null the first line throws
                // before tablevalues changes, and the catch then writes five empty quoted columns
                // in place of the five name parts.
                try
                {
                    // When a name part is null, ?.Replace yields null and concatenating null adds
                    // nothing, so the column becomes "" followed by a comma. For a surname O"Brien
                    // the column is "O""Brien", because each inner quote is doubled.
                    tablevalues = tablevalues + quote.ToString() + contact.NameInfo.DisplayNamePrefix?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString();//1 Title
                    tablevalues = tablevalues + quote.ToString() + contact.NameInfo.GivenName?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString();//2
                    tablevalues = tablevalues + quote.ToString() + contact.NameInfo.MiddleName?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString();//3
                    tablevalues = tablevalues + quote.ToString() + contact.NameInfo.Surname?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString();//4
                    tablevalues = tablevalues + quote.ToString() + contact.NameInfo.Generation?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString();//5
                }
                catch
                {
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString();//1
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString();//2
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString();//3
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString();//4
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString();//5
                }
                try
                {
                    // Company, department and job title come from ProfessionalInfo, and a null
                    // ProfessionalInfo falls through to the three empty quoted columns in the
                    // catch.
                    tablevalues = tablevalues + quote.ToString() + contact.ProfessionalInfo.CompanyName?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString();//6
                    tablevalues = tablevalues + quote.ToString() + contact.ProfessionalInfo.DepartmentName?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString();//7
                    tablevalues = tablevalues + quote.ToString() + contact.ProfessionalInfo.Title?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString();//8
                }
                catch
                {
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString();//6
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString();//7
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString();//8
                }
                // The work street gets its own try, so a null WorkAddress still writes one empty
                // quoted column here before the two bare-comma columns that follow.
                try { tablevalues = tablevalues + quote.ToString() + contact.PhysicalAddresses.WorkAddress.Street?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString(); } catch { tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString(); }//w1
                // These two columns have no source and are always empty, with no quotes.
                tablevalues = tablevalues + comma.ToString();//w2
                tablevalues = tablevalues + comma.ToString();//w3

                try
                {
                    // City, state or province, postal code and country come from the same
                    // WorkAddress as the street above. If it is null, the first line throws before
                    // appending and the catch writes four empty quoted columns.
                    tablevalues = tablevalues + quote.ToString() + contact.PhysicalAddresses.WorkAddress.City?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString();//w4
                    tablevalues = tablevalues + quote.ToString() + contact.PhysicalAddresses.WorkAddress.StateOrProvince?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString();//w5
                    tablevalues = tablevalues + quote.ToString() + contact.PhysicalAddresses.WorkAddress.PostalCode?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString();//w6
                    tablevalues = tablevalues + quote.ToString() + contact.PhysicalAddresses.WorkAddress.Country?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString();//w7
                }
                catch
                {
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString();//w4
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString();//w5
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString();//w6
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString();//w7
                }
                // The home address uses the same layout as the work address: street, two empty
                // columns, then city, state or province, postal code and country from HomeAddress.
                try { tablevalues = tablevalues + quote.ToString() + contact.PhysicalAddresses.HomeAddress.Street?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString(); } catch { tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString(); }//h1
                tablevalues = tablevalues + comma.ToString();//h2
                tablevalues = tablevalues + comma.ToString();//h3
                try
                {
                    tablevalues = tablevalues + quote.ToString() + contact.PhysicalAddresses.HomeAddress.City?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString();//h4
                    tablevalues = tablevalues + quote.ToString() + contact.PhysicalAddresses.HomeAddress.StateOrProvince?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString();//h5
                    tablevalues = tablevalues + quote.ToString() + contact.PhysicalAddresses.HomeAddress.PostalCode?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString();//h6
                    tablevalues = tablevalues + quote.ToString() + contact.PhysicalAddresses.HomeAddress.Country?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString();//h7
                }
                catch
                {
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString();//h4
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString();//h5
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString();//h6
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString();//h7
                }

                // Eight bare-comma columns that are never filled.
                tablevalues = tablevalues + comma.ToString(); //office nuber1
                tablevalues = tablevalues + comma.ToString(); //office nuber2
                tablevalues = tablevalues + comma.ToString(); //office nuber3
                tablevalues = tablevalues + comma.ToString(); //office nuber4
                tablevalues = tablevalues + comma.ToString(); //office nuber5
                tablevalues = tablevalues + comma.ToString(); //office nuber6
                tablevalues = tablevalues + comma.ToString(); //office nuber7
                tablevalues = tablevalues + comma.ToString(); //office nuber8
                try
                {
                    // The fax number comes from ElectronicAddresses and the business phone from
                    // Telephones, two separate objects read in one try block.
                    tablevalues = tablevalues + quote.ToString() + contact.ElectronicAddresses.BusinessFax.FaxNumber?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString();//fax1
                    tablevalues = tablevalues + quote.ToString() + contact.Telephones.BusinessTelephoneNumber?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString();//fax2
                }
                catch
                {
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString();//fax1
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString();//fax2
                }
                // Five more unfilled columns follow the fax and business phone pair.
                tablevalues = tablevalues + comma.ToString();//fax3
                tablevalues = tablevalues + comma.ToString();//fax4
                tablevalues = tablevalues + comma.ToString();//fax5
                tablevalues = tablevalues + comma.ToString();//fax6
                tablevalues = tablevalues + comma.ToString();//fax7
                // Only the first of the three home phone columns is filled.
                try { tablevalues = tablevalues + quote.ToString() + contact.Telephones.HomeTelephoneNumber?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString(); } catch { tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString(); }//home phone1
                tablevalues = tablevalues + comma.ToString();//home phone2
                tablevalues = tablevalues + comma.ToString();//home phone3
                // The mobile number fills one column. The bare commas after it, up to the
                // broadcast column, are never filled.
                try { tablevalues = tablevalues + quote.ToString() + contact.Telephones.MobileTelephoneNumber?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString(); } catch { tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString(); }//mobile,pager1
                tablevalues = tablevalues + comma.ToString();//mobile,pager2
                tablevalues = tablevalues + comma.ToString();//mobile,pager3
                tablevalues = tablevalues + comma.ToString();// other phone1
                tablevalues = tablevalues + comma.ToString(); //other phone2
                tablevalues = tablevalues + comma.ToString(); //phone
                tablevalues = tablevalues + comma.ToString(); //phone2
                tablevalues = tablevalues + comma.ToString(); //phone 3
                // Written as an empty quoted field, not a bare comma, even though nothing is read
                // for it.
                tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString(); //broadcast

                // The literal text office_location is written as is, not a value read from the
                // contact. The same literal appears again three columns later.
                tablevalues = tablevalues + quote.ToString() + "office_location" + quote.ToString() + comma.ToString();//
                tablevalues = tablevalues + comma.ToString(); //other adress
                tablevalues = tablevalues + comma.ToString(); //other adress2
                // The second copy of the office_location literal, after two unfilled columns.
                tablevalues = tablevalues + quote.ToString() + "office_location" + quote.ToString() + comma.ToString();//
                tablevalues = tablevalues + comma.ToString(); //secretarynumber
                tablevalues = tablevalues + comma.ToString(); //secretary name
                tablevalues = tablevalues + comma.ToString(); //call back number
                tablevalues = tablevalues + comma.ToString(); //call back number2
                // Only Email1 is exported. Its address is escaped like the other text fields.
                try { tablevalues = tablevalues + quote.ToString() + contact.ElectronicAddresses.Email1.EmailAddress?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString(); } catch { tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString(); }//email 1
                // These two columns always hold a single space inside quotes, never a value from
                // the contact.
                tablevalues = tablevalues + quote.ToString() + " " + quote.ToString() + comma.ToString();//busy status
                tablevalues = tablevalues + quote.ToString() + " " + quote.ToString() + comma.ToString();//calendar folder path
                tablevalues = tablevalues + comma.ToString();//categories
                tablevalues = tablevalues + comma.ToString(); //cls
                tablevalues = tablevalues + comma.ToString();// department
                tablevalues = tablevalues + comma.ToString(); //subordintate
                tablevalues = tablevalues + comma.ToString();//do not 
                tablevalues = tablevalues + comma.ToString(); // et sample
                // Gender is appended by plain string concatenation with no quote doubling, so the
                // column holds that value's string form. A null PersonalInfo writes an empty
                // quoted column.
                try { tablevalues = tablevalues + quote.ToString() + contact.PersonalInfo.Gender + quote.ToString() + comma.ToString(); } catch { tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString(); }//gender
                tablevalues = tablevalues + comma.ToString();//government id
                tablevalues = tablevalues + comma.ToString();//hobby
                tablevalues = tablevalues + comma.ToString();//Initials
                tablevalues = tablevalues + comma.ToString();//Keyword
                tablevalues = tablevalues + comma.ToString();//Language
                tablevalues = tablevalues + comma.ToString();//Nickname
                tablevalues = tablevalues + comma.ToString();//incomplete
                tablevalues = tablevalues + comma.ToString();//secomdery email 1
                tablevalues = tablevalues + comma.ToString();//second email
                tablevalues = tablevalues + comma.ToString();// third email 1
                // Notes is the last column, so the row ends with its trailing comma. Quotes inside
                // the notes are doubled like any other text field, but line breaks in it are
                // copied as they are.
                try { tablevalues = tablevalues + quote.ToString() + contact.PersonalInfo.Notes?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString(); } catch { tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString(); }//notes
            }

            catch { }

            // A null contact does not throw out of this method: every read is caught, so the row
            // is made only of empty quoted fields, bare commas and the fixed literals.
            return tablevalues;
        }

        /// <summary>
        /// Builds a twelve-column comma-separated row for an appointment, with a comma after every
        /// column including the last. It uses the same per-field try blocks as the contact row, so
        /// a failed read writes an empty quoted field. A null appointment gives a row of twelve
        /// empty columns: ten as "" and columns 7 and 8 as bare commas.
        /// </summary>
        private string GetCalendarCsvRow(MapiCalendar appointment)
        {
            string tablevalues = string.Empty;
            try
            {
                char quote = '"';
                char comma = ',';

                try
                {
                    // A null subject gives "", and quotes inside the subject are doubled.
                    tablevalues = tablevalues + quote.ToString() + appointment.Subject?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString();//1 
                }
                catch
                {
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString(); //1
                }

                try
                {
                    // Convert.ToDateTime turns the start value into a DateTime, and a failed
                    // conversion falls to the catch and writes an empty quoted column.
                    DateTime startDate = Convert.ToDateTime(appointment.StartDate);
                    // DateTime.ToString() with no arguments uses the current culture's general
                    // format. The same appointment can therefore give different text on machines
                    // with different regional settings. The value is quoted, so a comma or space
                    // in the formatted date does not split the column.
                    tablevalues = tablevalues + quote.ToString() + startDate.ToString() + quote.ToString() + comma.ToString(); //2
                }
                catch
                {
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString(); //2
                }

                try
                {
                    DateTime endDate = Convert.ToDateTime(appointment.EndDate);
                    // The end date is converted and formatted the same way as the start date.
                    tablevalues = tablevalues + quote.ToString() + endDate.ToString() + quote.ToString() + comma.ToString(); //3
                }
                catch
                {
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString(); //3
                }

                try
                {
                    bool IsAllDay = appointment.IsAllDay;

                    // bool.ToString writes True or False here, unlike the reminder column next to
                    // it, which writes 1 or 0.
                    tablevalues = tablevalues + quote.ToString() + IsAllDay.ToString() + quote.ToString() + comma.ToString(); //4
                }
                catch
                {
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString(); //4
                }

                try
                {
                    // The reminder flag is written as quoted 1 or 0. If reading ReminderSet
                    // throws, the column is "" instead.
                    if (appointment.ReminderSet)
                        tablevalues = tablevalues + quote.ToString() + "1" + quote.ToString() + comma.ToString();      //Remider flag
                    else
                        tablevalues = tablevalues + quote.ToString() + "0" + quote.ToString() + comma.ToString();      //Remider flag
                }
                catch
                {
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString(); //5
                }

                try
                {
                    // The reminder file parameter is escaped like the subject.
                    string ReminderFileParameter = appointment.ReminderFileParameter;
                    tablevalues = tablevalues + quote.ToString() + ReminderFileParameter?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString();      //6
                }
                catch
                {
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString(); //6
                }
                // Columns 7 and 8 are never filled and carry no quotes.
                tablevalues = tablevalues + comma.ToString(); //7
                tablevalues = tablevalues + comma.ToString(); //8
                try
                {
                    // Billing is quoted and escaped, and a null value gives "".
                    string Billing = appointment.Billing;
                    tablevalues = tablevalues + quote.ToString() + Billing?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString(); //9
                }
                catch
                {
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString(); //9
                }

                try
                {
                    // Only the first category is exported. A null array throws
                    // NullReferenceException and an empty array throws IndexOutOfRangeException;
                    // both are caught and give "".
                    string[] Categories = appointment.Categories;
                    tablevalues = tablevalues + quote.ToString() + Categories[0]?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString(); //10
                }
                catch
                {
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString(); //10
                }
                try
                {
                    string location = appointment.Location;
                    // Location is quoted and escaped, and a null value gives "".
                    tablevalues = tablevalues + quote.ToString() + location?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString(); //11
                }
                catch
                {
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString(); //11
                }

                try
                {
                    string Mileage = appointment.Mileage;
                    // Mileage is the last column, so the row ends with the comma after it.
                    tablevalues = tablevalues + quote.ToString() + Mileage?.Replace("\"", "\"\"") + quote.ToString() + comma.ToString(); //12
                }
                catch
                {
                    tablevalues = tablevalues + quote.ToString() + quote.ToString() + comma.ToString(); //12
                }
            }
            catch { }

            // Like the contact row, this holds whatever was appended before any exception reached
            // the outer catch.
            return tablevalues;
        }
    }
}
