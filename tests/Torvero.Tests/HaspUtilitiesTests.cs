using System;
using System.Linq;
using System.Windows.Forms;
using Torvero.HASP;
using Xunit;

namespace Torvero.Tests
{
    // The HASP stand-in answers as when no dongle is attached.
    public class HaspUtilitiesTests
    {
        [Fact]
        public void CheckExpirationDateShowsTheNoDongleNoticeWithoutThrowing()
        {
            // Without a dongle the call shows a notice instead of throwing.
            Utilities.CheckExpirationDate(new[] { 1, 2 });

            // Under Mono the balloon is a form of its own, and it stays up after the call.
            Assert.Contains(Application.OpenForms.Cast<Form>(), form => form.Visible && form.Text == "No applicable HASP dongle was found.");
        }

        [Fact]
        public void WithoutADongleNoFeatureIsInstalledAndNoDateIsFound()
        {
            bool allFeaturesFound;

            // No features gives null rather than an empty list.
            Assert.Null(Utilities.GetInstalledFeatures());
            // When no date is found the result is DateTimeOffset.MaxValue.
            Assert.Equal(DateTimeOffset.MaxValue, Utilities.GetExpirationDate(new[] { 1 }, out allFeaturesFound));
            Assert.False(allFeaturesFound);
        }

        [Fact]
        public void WithoutADongleNoMemoryStringIsRead()
        {
            string str;

            Assert.False(Utilities.TryGetMemoryString(0, 16, out str));
            // The out string is empty, not null, when reading fails.
            Assert.Equal(string.Empty, str);
        }
    }
}
