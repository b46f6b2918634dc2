/*
 * Tests the courseware invoice service. Two lines are stored for two batches and then listed with
 * their batch loaded. They are also searched by batch and fetched by id, and the null-id and
 * null-row cases are checked.
 */
using System;
using System.Linq;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Transaction.Invoice;
using BRARERIX.Service.Transaction.Invoice;
using Xunit;

namespace BRARERIX.Tests
{
    public class InvoiceCoursewareTests : TestDatabase
    {
        [Fact]
        public void CoursewareLinesAreStoredAndFoundPerBatchWithTheirBatch()
        {
            var first = Add(new Batch { BatchNo = "B1", BatchStartDate = DateTime.Today });
            var second = Add(new Batch { BatchNo = "B2", BatchStartDate = DateTime.Today });
            var service = Resolve<IInvoiceCoursewareService>();

            // The test supplies TotalAmount itself as rate times quantity, 150 × 20 = 3000.
            service.Insert(new InvoiceCourseware { BatchId = first.Id, CoursewareName = "Book", Rate = 150, Quantity = 20, TotalAmount = 3000, InvoiceDate = DateTime.Today });
            service.Insert(new InvoiceCourseware { BatchId = second.Id, CoursewareName = "Disk", Rate = 10, Quantity = 5, TotalAmount = 50, InvoiceDate = DateTime.Today });

            // ToList comes before reading Batch, so GetAll must already have loaded each line's
            // batch.
            Assert.Equal(new[] { "B1", "B2" }, service.GetAll().OrderBy(x => x.Id).ToList().Select(x => x.Batch.BatchNo));
            var found = service.Search(x => x.BatchId == second.Id).Single();
            Assert.Equal("Disk", found.CoursewareName);
            Assert.Equal(50, service.GetById(found.Id).TotalAmount);
            // Id 0 matches nothing and gives null.
            Assert.Null(service.GetById(0));
            // A null line is expected to throw ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => service.Insert(null));
        }
    }
}
