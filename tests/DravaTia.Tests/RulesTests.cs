using DravaTia.Services;
using Xunit;

namespace DravaTia.Tests
{
    public class RulesTests
    {
        [Fact]
        public void SearchCheck_RifiutaCodiceNonNumerico()
        {
            var result = ValidatorService.SearchCheck("abc", "mario.rossi@mail.example");

            Assert.True(result.HasErrors);
            Assert.Equal("\nCodice pratica non valido", result.ErrorMessage());
        }
    }
}
