using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace electronCli.Tests
{
    public class ProgramTests
    {
        // Runs the built program as the front end does: in a fresh working folder, on the sample registry.
        static string Run(string dir, params string[] args)
        {
            var start = new ProcessStartInfo("dotnet") { WorkingDirectory = dir, RedirectStandardOutput = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "electronCli.dll"));
            foreach (string arg in args)
                start.ArgumentList.Add(arg);
            start.Environment["SDK_REGISTRY"] = Path.Combine(AppContext.BaseDirectory, "registry.json");
            using Process program = Process.Start(start);
            string printed = program.StandardOutput.ReadToEnd().Trim();
            program.WaitForExit();
            return printed;
        }

        static (string printed, JToken written) Job(string file, params string[] args)
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            string printed = Run(dir, args);
            return (printed, JToken.Parse(File.ReadAllText(Path.Combine(dir, file))));
        }

        [Fact]
        public void CallupWritesFirstInsurersCodeAndInsurances()
        {
            var (printed, result) = Job("result.json", "callup", "0023456789");
            Assert.Equal("done", printed);
            Assert.Equal(2, (int)result["code"]);
            Assert.Equal("SUCCESS", (string)result["message"]);
            Assert.Equal(new[] { "7002", "7003" }, result["data"].Select(i => (string)i["InquiryID"]));
        }

        [Theory]
        [InlineData("0034567890", -1, "expired", "done")]
        [InlineData("0099999999", -1, "", "error")]
        [InlineData("12ab", -2, "", "error")]
        public void CallupWithoutInsuranceOrOnError(string nationalCode, int code, string message, string printed)
        {
            var result = Job("result.json", "callup", nationalCode);
            Assert.Equal(printed, result.printed);
            Assert.Equal(code, (int)result.written["code"]);
            Assert.Equal(message, (string)result.written["message"]);
        }

        [Fact]
        public void PersonWritesTheRegistrysPerson()
        {
            var (printed, person) = Job("person.json", "person", "0012345678", "1365");
            Assert.Equal("done", printed);
            Assert.Equal(JToken.Parse("{firstName:'Ali',lastName:'Ahmadi',fatherName:'Reza',birthDate:'1365/4/12',sex:'1'}"), person, JToken.EqualityComparer);
        }

        [Theory]
        [InlineData("0", "done", "Ali")]
        [InlineData("1300", "done", "-")]
        [InlineData(null, "error", null)]
        public void PersonTriesListedYearsOrFallsBack(string birthYear, string printed, string firstName)
        {
            var result = Job("person.json", birthYear == null ? new[] { "person", "0012345678" } : new[] { "person", "0012345678", birthYear });
            Assert.Equal(printed, result.printed);
            Assert.Equal(firstName, (string)result.written.SelectToken("firstName"));
        }

        [Fact]
        public void GetHidPrintsTrackingIdForTheCallupsInquiry()
        {
            string inquiryId = (string)Job("result.json", "callup", "0012345678").written["data"][0]["InquiryID"];
            string dir = Directory.CreateTempSubdirectory().FullName;
            Assert.Matches("^[0-9a-f-]{36}$", Run(dir, "getHid", "0012345678", "102498", "1", inquiryId));
            Assert.StartsWith("error:", Run(dir, "getHid", "0012345678", "102498", "1", "7003"));
        }

        [Fact]
        public void OtherCommandPrintsDone()
        {
            Assert.Equal("done", Run(Directory.CreateTempSubdirectory().FullName, "version"));
        }
    }
}
