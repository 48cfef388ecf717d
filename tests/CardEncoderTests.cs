/*
 * Checks what the card calls on MainForm and the XinHai encoder answer when the SNMAKECARD_CARD
 * environment variable names a temporary file holding one card line. Each test writes that line,
 * runs calls through a fresh form or encoder, and then checks the JSON answer, the file's new text
 * or the encoder's last message. The fixture sets the variable before each test and clears it
 * afterwards, and test cases never run in parallel.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using com.cyrito.SmartERPDesktop;
using com.cyrito.SmartERPDesktop.Tools;
using com.cyrito.SmartERPDesktop.Tools.RFID;
using Newtonsoft.Json;
using Xunit;

namespace SmartERPDesktop.Tests
{
    /// <summary>
    /// Environment variables belong to the whole process, so parallel tests would overwrite each
    /// other's card path.
    /// </summary>
    [CollectionDefinition("card encoder", DisableParallelization = true)]
    public class CardEncoderCollection
    {
    }

    [Collection("card encoder")]
    public class CardEncoderTests : IDisposable
    {
        const string NoCard = "对不起，没有检测到卡！(IDS_STRING_ERROR_NOCARD)";
        const string NoEncoder = "对不起，没有检测到发卡机！(IDS_STRING_ERROR_NOREADE)";
        const string CardType = "对不起，卡类型不符！(IDS_STRING_ERROR_CARDTYPE)";
        const string Input = "对不起，输入参数错误！(IDS_STRING_ERROR_INPUT)";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own unused file name.
        /// </summary>
        readonly string cardFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".card");

        public CardEncoderTests()
        {
            Environment.SetEnvironmentVariable("SNMAKECARD_CARD", cardFile);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SNMAKECARD_CARD", null);
            // File.Delete does not throw when the file was never written, as in the error test's
            // first call.
            File.Delete(cardFile);
        }

        /// <summary>
        /// Each call gets a new MainForm that is disposed afterwards, and the JSON string it
        /// returns is turned into a JSResult.
        /// </summary>
        static JSResult Call(Func<MainForm, string> call)
        {
            using (var form = new MainForm())
            {
                return JsonConvert.DeserializeObject<JSResult>(call(form));
            }
        }

        static void AssertAnswer(JSResult result, bool ok, bool retry, string text)
        {
            Assert.Equal(ok, result.OK);
            Assert.Equal(retry, result.Retry);
            Assert.Equal(text, result.Result);
        }

        [Fact]
        public void CardCallsAnswerTheRoom()
        {
            // The line holds an id, a room number and two dashes for the start and end times of a
            // card that has not been issued.
            File.WriteAllText(cardFile, "A1B2C3D4 305 - -\n");

            AssertAnswer(Call(form => form.ReadLocation()), true, true, "305");
            // Taking the room is expected to fill in both dashes, and cancelling is expected to
            // put the original line back.
            AssertAnswer(Call(form => form.TakeLocation(2)), true, true, "305");
            Assert.DoesNotContain(" - -", File.ReadAllText(cardFile));
            AssertAnswer(Call(form => form.CancelLocation()), true, true, "305");
            Assert.Equal("A1B2C3D4 305 - -", File.ReadAllText(cardFile).Trim());
        }

        [Fact]
        public void CardErrorsAnswerTheirMessages()
        {
            // No file has been written yet, so the read should fail with the no-card message while
            // still allowing a retry.
            AssertAnswer(Call(form => form.ReadLocation()), false, true, NoCard);

            File.WriteAllText(cardFile, "A1B2C3D4 305 - -\n");
            // Twenty-five hours is expected to be refused as bad input.
            AssertAnswer(Call(form => form.TakeLocation(25)), false, true, Input);

            // With the variable cleared, no encoder is found and the answer forbids a retry.
            Environment.SetEnvironmentVariable("SNMAKECARD_CARD", null);
            AssertAnswer(Call(form => form.SetupLocation()), false, false, NoEncoder);
            AssertAnswer(Call(form => form.TakeLocation()), false, false, NoEncoder);
        }

        [Fact]
        public void ReadDataOfIssuedCard()
        {
            File.WriteAllText(cardFile, "A1B2C3D4 305 - -\n");
            var rfid = new XinHai();

            // A card whose times are still dashes is refused as the wrong card type.
            Assert.Null(rfid.ReadData());
            Assert.Equal(CardType, rfid.LastResultMessage);

            Assert.True(rfid.MakeCard(2));
            var data = JsonConvert.DeserializeObject<Dictionary<string, object>>(rfid.ReadData());
            Assert.Equal("A1B2C3D4", data["id"]);
            // Json.NET reads whole numbers into object as long, so 305 has to be compared as 305L.
            Assert.Equal(305L, data["no"]);
            var start = DateTime.ParseExact((string)data["start_date"], "yyyyMMddHHmm", CultureInfo.InvariantCulture);
            var end = DateTime.ParseExact((string)data["end_date"], "yyyyMMddHHmm", CultureInfo.InvariantCulture);
            // MakeCard(2) should give a card that is valid for exactly two hours.
            Assert.Equal(TimeSpan.FromHours(2), end - start);

            // Dates that are already in the file are expected to come back exactly as they are
            // written there.
            File.WriteAllText(cardFile, "A1B2C3D4 305 2026-12-14T12:00:00 2026-12-14T14:00:00\n");
            Assert.Contains("\"start_date\":\"2026-12-14T12:00:00\",\"end_date\":\"2026-12-14T14:00:00\"", rfid.ReadData());
        }
    }
}
