/*
 * Checks which logger entries are stored, how they are filtered, paged newest first, fetched by
 * ids and deleted, and that the clear-log task empties the table. Each test seeds rows through the
 * logger or by adding Log rows directly, then reads them back through the same resolved service.
 */
using System;
using System.Linq;
using BRARERIX.Entity.Logging;
using BRARERIX.Service.Logging;
using Xunit;

namespace BRARERIX.Tests
{
    public class LoggingTests : TestDatabase
    {
        [Fact]
        public void EntriesAreWrittenAboveDebugWithTheRequestAndCleared()
        {
            var logger = Resolve<ILogger>();
            // The Debug entry is expected to be dropped, which is why the total below is three and
            // not four.
            logger.Debug("Not kept");
            logger.Information("Started");
            logger.Error("Failed to save", new InvalidOperationException("disk full"));
            logger.Warning("Slow page");

            var error = logger.GetAllLogs(logLevel: LogLevel.Error).Single();
            Assert.Equal("Failed to save", error.ShortMessage);
            Assert.Contains("disk full", error.FullMessage);
            // The stored page URL is expected to be the address of the current request, here the
            // localhost root.
            Assert.Equal("http://localhost/", error.PageUrl);
            Assert.Equal("Slow page", logger.GetAllLogs(message: "Slow").Single().ShortMessage);
            Assert.Equal(3, logger.GetAllLogs().Count());
            Assert.Null(logger.GetLogById(0));

            new ClearLogTask(logger).Execute();

            Assert.Empty(logger.GetAllLogs());
        }

        [Theory]
        [InlineData(0, 2, "C,B")]
        [InlineData(1, 2, "A")]
        [InlineData(0, int.MaxValue, "C,B,A")]
        public void LogsArePagedNewestFirstFromPageIndexZero(int pageIndex, int pageSize, string messages)
        {
            var start = new DateTime(2020, 1, 1);
            // Each message is created one minute after the one before, so A, B, C ascend in time
            // and newest first is C, B, A; page index 1 with size 2 skips C and B and leaves A.
            foreach (var message in new[] { "A", "B", "C" })
                Add(new Log { LogLevel = LogLevel.Information, ShortMessage = message, CreatedOnUtc = start = start.AddMinutes(1) });

            var page = Resolve<ILogger>().GetAllLogs(pageIndex: pageIndex, pageSize: pageSize);

            Assert.Equal(messages, string.Join(",", page.Select(x => x.ShortMessage)));
        }

        [Fact]
        public void LogsAreFetchedByIdsInTheOrderAskedAndDeleted()
        {
            var logger = Resolve<ILogger>();
            var first = logger.InsertLog(LogLevel.Warning, "first");
            var second = logger.InsertLog(LogLevel.Fatal, "second");
            logger.InsertLog(LogLevel.Error, "third");

            // Id 99 matches no row and is skipped, and the results follow the order of the ids
            // passed rather than insertion order.
            Assert.Equal(new[] { "second", "first" }, logger.GetLogByIds(new[] { second.Id, 99, first.Id }).Select(x => x.ShortMessage));
            logger.DeleteLogs(new[] { first, second });
            Assert.Equal(new[] { "third" }, logger.GetAllLogs(DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddHours(1)).Select(x => x.ShortMessage));
        }
    }
}
