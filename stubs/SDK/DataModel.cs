// Stand-in for the data model of the national health information system's client SDK: only the members electronCli uses.
namespace SDK.DataModel
{
    public class DO_IDENTIFIER
    {
        public string Assigner { get; set; }
        public string Issuer { get; set; }
        public string ID { get; set; }
        public string Type { get; set; }
    }

    public class DO_CODED_TEXT
    {
        public string Value { get; set; }
        public string Coded_string { get; set; }
        public string Terminology_id { get; set; }
    }

    public class DO_DATE
    {
        public int Day { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }

    public class PersonVO
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Father_FirstName { get; set; }
        public DO_DATE BirthDate { get; set; }
        public DO_CODED_TEXT Gender { get; set; }
    }

    public class InsuranceInquiryVO
    {
        public DO_CODED_TEXT Insurer { get; set; }
        public string InquiryID { get; set; }
    }
}
