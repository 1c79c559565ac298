/*
 * Checks which phone numbers the validator accepts; the hyphen is the only character in the
 * rejected number that the accepted one lacks.
 */
using Calvalin.Mbm.Text;
using Xunit;

namespace Calvalin.Mbm.Tests.Framework
{
    public class TextRulesTests
    {
        [Theory]
        [InlineData("+46 70 123 45 67", true)]
        [InlineData("070-1234567", false)]
        public void PhoneNumberValidatorAcceptsOnlyDialableCharacters(string number, bool allowed)
        {
            Assert.Equal(allowed, new PhoneNumberValidator().AllowedPhoneNumberCharacter(number));
        }
    }
}
