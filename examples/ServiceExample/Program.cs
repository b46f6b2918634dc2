/*
 * Creates the database if needed, starts the service engine, signs in as an admin and then inserts
 * one round, course, round course, training provider and batch through services taken from the
 * engine. Afterwards it prints every round, course and batch. The database must be initialized
 * before EngineContext starts. SignIn must put a user on HttpContext.Current before any service
 * call.
 */
using System;
using System.Linq;
using BRARERIX.Data;
using BRARERIX.Entity;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Service.Participant;
using BRARERIX.Service.RoundReference;
using BRARERIX.Stubs.WebHost;

namespace ServiceExample
{
    /// <summary>
    /// Starts the service library as the web application does, on the stand-in database beside
    /// this program, and calls a few services as a signed-in user.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Initialize(false) runs the database initializer only if it has not already run for
            // this context type in the process, so the tables exist before any service touches
            // them.
            using (var context = new DataContext())
                context.Database.Initialize(false);
            EngineContext.Initialize(false);

            WebRequestHost.SignIn("admin", "Admin");

            var roundService = EngineContext.Current.Resolve<IRoundService>();
            var courseService = EngineContext.Current.Resolve<ICourseService>();
            var roundCourseService = EngineContext.Current.Resolve<IRoundCourseService>();
            var tspService = EngineContext.Current.Resolve<ITrainingServiceProviderService>();
            var batchService = EngineContext.Current.Resolve<IBatchService>();

            // The time of day as six digits, e.g. 14:05:09 gives "140509", so a later run gets new
            // codes such as "R140509" and "C140509" instead of those of an earlier one.
            var stamp = DateTime.Now.ToString("HHmmss");
            var round = new Round { RoundNo = "R" + stamp, RoundStartDate = DateTime.Today };
            // Each later object takes its foreign key from the Id of an object inserted above it,
            // so these inserts must keep this order.
            roundService.Insert(round);
            var course = new Course { CourseId = "C" + stamp, CourseName = "Web Development", ContactSessionHours = 300 };
            courseService.Insert(course);
            var roundCourse = new RoundCourse { RoundId = round.Id, CourseId = course.Id, TotalHours = 300, HourlyRate = 250, TraineeCvTemplate = new TraineeCvTemplate { TempateName = "Default" } };
            roundCourseService.Insert(roundCourse);
            var tsp = new TrainingServiceProvider { ShortName = "TSP" + stamp, Name = "Training Centre " + stamp };
            tspService.Insert(tsp);
            batchService.Insert(new Batch { BatchNo = "B" + stamp, RoundCourseId = roundCourse.Id, TrainingServiceProviderId = tsp.Id, NumberOfTrainee = 25, BatchStartDate = DateTime.Today });

            Console.WriteLine("Rounds:");
            foreach (var r in roundService.GetAll())
                Console.WriteLine("  {0} from {1:d}", r.RoundNo, r.RoundStartDate);
            Console.WriteLine("Courses:");
            foreach (var c in courseService.GetAll())
                Console.WriteLine("  {0} {1}", c.CourseId, c.CourseName);
            Console.WriteLine("Batches:");
            // ToList reads all batches before the loop, whose body follows RoundCourse.Round,
            // RoundCourse.Course and TrainingServiceProvider for every batch it prints.
            foreach (var b in batchService.GetAll().ToList())
                Console.WriteLine("  {0} of round {1}, {2}, at {3}", b.BatchNo, b.RoundCourse.Round.RoundNo, b.RoundCourse.Course.CourseName, b.TrainingServiceProvider.Name);
        }
    }
}
