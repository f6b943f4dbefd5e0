// Stand-in for the national health information system's client SDK: in place of the server it answers from a local
// registry file, the environment variable SDK_REGISTRY or else registry.json beside the program, read when a Service is created.
using Newtonsoft.Json;
using SDK.DataModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SDK
{
    public class Service
    {
        class Entry
        {
            public PersonVO Person { get; set; }
            public InsuranceInquiryVO[] Insurances { get; set; }
        }

        readonly Dictionary<string, Entry> registry;

        public Service()
        {
            string path = Environment.GetEnvironmentVariable("SDK_REGISTRY") ?? Path.Combine(AppContext.BaseDirectory, "registry.json");
            registry = JsonConvert.DeserializeObject<Dictionary<string, Entry>>(File.ReadAllText(path));
        }

        public PersonVO GetPersonByBirth(string nationalCode, int birthYear)
        {
            if (registry.TryGetValue(nationalCode, out Entry entry) && entry.Person.BirthDate.Year == birthYear)
                return entry.Person;
            throw new Exception("No person " + nationalCode + " born in " + birthYear);
        }

        public InsuranceInquiryVO[] CallupInsurance(DO_IDENTIFIER person, DO_IDENTIFIER provider)
        {
            if (!Regex.IsMatch(person.ID, "^[0-9]{10}$"))
                throw new ArgumentException("Invalid national code: " + person.ID);
            if (!registry.TryGetValue(person.ID, out Entry entry))
                throw new Exception("Error at Service. Error at CallupInsurance. Error at CallupInsurance_T2.  125: no record of " + person.ID);
            return entry.Insurances;
        }

        public DO_IDENTIFIER GetHID(string nationalCode, DO_IDENTIFIER provider, DO_CODED_TEXT insurer, string inquiryId, DO_IDENTIFIER referral)
        {
            if (!registry.TryGetValue(nationalCode, out Entry entry)
                || !entry.Insurances.Any(i => i.Insurer.Coded_string == insurer.Coded_string && i.InquiryID == inquiryId))
                throw new Exception("No inquiry " + inquiryId + " of insurer " + insurer.Coded_string + " for " + nationalCode);
            return new DO_IDENTIFIER { ID = Guid.NewGuid().ToString() };
        }
    }
}
