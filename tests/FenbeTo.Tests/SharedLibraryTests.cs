/*
 * Runs the shared DTO code in memory with no app host. The academy mapper's selector expression is
 * compiled and applied to a model to build a DTO. MapToModel then writes the edited DTO back into
 * a fresh model. The second test checks that DTO change notifications fire only when a value
 * actually changes.
 */
using System.Collections.Generic;
using FenbeTo.DTO.Shared;
using FenbeTo.Models;
using Xunit;

namespace FenbeTo.Tests
{
    public class SharedLibraryTests
    {
        [Fact]
        public void AcademyMapper_ProjectsAnAcademyWithItsAddressAndWritesItBack()
        {
            var mapper = new AcademyMapper();
            var academy = new Academy
            {
                ID = 7, Name = "North Academy", StripeAccountID = "acct_1", Currency = "GBP",
                Address = new UserAddress { FirstLineAddress = "1 Park Road", City = "Leeds", PostCode = "LS1 1AA" },
            };

            // SelectorExpression is an expression tree, so it is compiled into a delegate to run
            // the projection directly on objects.
            AcademyDTO dto = mapper.SelectorExpression.Compile()(academy);

            Assert.Equal(7, dto.ID);
            Assert.Equal("North Academy", dto.Name);
            // IsStripeLinked is true here because StripeAccountID is set.
            Assert.True(dto.IsStripeLinked);
            Assert.Equal("1 Park Road", dto.AddressFirstLineAddress);
            Assert.Equal("LS1 1AA", dto.AddressPostCode);
            // An academy with no Address yields a null city instead of throwing, which shows the
            // projection guards the missing address.
            Assert.Null(mapper.SelectorExpression.Compile()(new Academy()).AddressCity);

            dto.Name = "South Academy";
            dto.SportID = 2;
            var model = new Academy();
            // The target model starts empty. ID 7 and currency GBP still arrive because they
            // travel through the DTO, along with the edited name and SportID.
            mapper.MapToModel(dto, model);
            Assert.Equal(7, model.ID);
            Assert.Equal("South Academy", model.Name);
            Assert.Equal("GBP", model.Currency);
            Assert.Equal(2, model.SportID);
        }

        [Fact]
        public void Dto_RaisesPropertyChangedForARealChangeOnly()
        {
            var conversation = new ConversationDTO();
            var invoice = new InvoiceDTO();
            var raised = new List<string>();
            conversation.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            invoice.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            conversation.Draft = "hello";
            invoice.Name = "Kit";
            Assert.Equal(new[] { "Draft", "Name" }, raised);
            Assert.True(invoice.HasChanges);

            // Assigning the same values again raises nothing, so the count stays at two.
            conversation.Draft = "hello";
            invoice.Name = "Kit";
            Assert.Equal(2, raised.Count);
        }
    }
}
