/*
 * Tests the Mmo data and shell library using a small Score entity. ScoreRepository instances
 * created by DefaultRepositoryFactory start empty and share no rows. SavedScoreRepository carries
 * the PlayerPrefs attribute, so a new instance sees rows saved earlier. Other tests page sorted
 * results, read a setting through Mmo.Env, and register GmCommands as shell methods. Those
 * commands are submitted through the debug log and the captured console output is checked.
 */
using System;
using System.IO;
using System.Linq;
using Mmo.Data;
using Mmo.Shell;
using Xunit;

namespace Game.Tests
{
    [Entity, KeySpace("MmoTests.Scores")]
    public class Score
    {
        [Id] public int id { get; set; }
        [Column] public int points { get; set; }
    }

    public class ScoreRepository : KeyValueRepository<Score, int> { }

    /// <summary>
    /// The attribute backs this repository with PlayerPrefs, which is what lets each NewLaunch
    /// instance see rows saved by earlier ones.
    /// </summary>
    [PlayerPrefsRepositoryBean]
    public class SavedScoreRepository : KeyValueRepository<Score, int> { }

    public class GmCommands
    {
        /// <summary>
        /// The ShellMethod name is the first word typed and the remaining words become arguments,
        /// so add 2 3 evaluates to 5.
        /// </summary>
        [ShellMethod("add")]
        public int Add(int a, int b) { return a + b; }

        [ShellMethod("fail")]
        public void Fail() { throw new InvalidOperationException("boom"); }
    }

    // The Mmo library: key-value repositories and the GM shell.
    public class MmoTests
    {
        static T Repository<T>(int count) where T : KeyValueRepository<Score, int>
        {
            var repository = new DefaultRepositoryFactory().GetRepository<T>();
            // Seeds ids 1 to count with points set by parity, so count 4 gives points 1, 0, 1, 0
            // for ids 1 to 4.
            repository.SaveAll(Enumerable.Range(1, count).Select(i => new Score { id = i, points = i % 2 }));
            return repository;
        }

        [Fact]
        public void InMemoryRepositoryFindsDeletesAndSortsByTwoProperties()
        {
            var repository = Repository<ScoreRepository>(4);
            repository.DeleteById(4);

            Assert.Equal(0, repository.FindById(2).points);
            // After deleting 4, ids 1, 2 and 3 have points 1, 0 and 1. Sorting descending by
            // points, then by id, gives 3, 1, 2.
            Assert.Equal(new[] { 3, 1, 2 }, repository.FindAll(Sort.By(Direction.DESC, "points", "id")).Select(s => s.id));
            // A second instance from the factory must be empty, showing that in-memory
            // repositories keep their rows per instance.
            Assert.Equal(0, new DefaultRepositoryFactory().GetRepository<ScoreRepository>().Count());
        }

        /// <summary>
        /// Each call builds a new repository instance, as a fresh app launch would.
        /// </summary>
        static SavedScoreRepository NewLaunch() => new DefaultRepositoryFactory().GetRepository<SavedScoreRepository>();

        [Fact]
        public void PlayerPrefsRowsStoredBeforeStayWhenANewLaunchFirstSavesOrDeletes()
        {
            Booted.Start(); // PlayerPrefs in the tests' data folder
            Repository<SavedScoreRepository>(2);
            NewLaunch().Save(new Score { id = 5 });
            // The two seeded rows plus id 5 make 3.
            Assert.Equal(3, NewLaunch().FindAll().Count());
            NewLaunch().DeleteById(1);

            Assert.Equal(new[] { 2, 5 }, NewLaunch().FindAll().Select(s => s.id));
            NewLaunch().DeleteAll();
            Assert.Empty(NewLaunch().FindAll());
        }

        [Fact]
        public void PageHoldsItsSliceOfTheSortedEntitiesAndTheTotal()
        {
            var repository = Repository<ScoreRepository>(5);

            // Pages are numbered from 0. With ids 5 to 1 sorted descending and size 2, page 1
            // holds 3 and 2, and page 2 holds only 1.
            IPage<Score> page = repository.findAll(PageRequest.Of(1, 2, Direction.DESC, "id"));
            IPage<Score> last = repository.findAll(PageRequest.Of(2, 2, Direction.DESC, "id"));

            Assert.Equal(new[] { 3, 2, 1 }, page.content.Concat(last.content).Select(s => s.id));
            // Every page reports the total of all 5 entities, not its own slice.
            Assert.Equal(new long[] { 5, 5 }, new[] { page.totalElements, last.totalElements });
            Assert.Equal(2, repository.findAll(PageRequest.Of(0, 2)).content.Count);
        }

        [Fact]
        public void EnvReadsTheLotterySettingFromTheShippedAppMulti()
        {
            // The setting comes back as the string True, not a bool.
            Assert.Equal("True", Mmo.Env.Get("red-lottery.enabled"));
        }

        [Fact]
        public void GmCommandsTypedInTheDebugLogRunAndFailuresAreReportedNotRaised()
        {
            var commands = new StandardMethodTargetRegistrar();
            commands.AddCommandBean(new GmCommands());
            // Initialize hands the registrar's Register method to the shell, so lines submitted to
            // DebugLogView reach GmCommands.
            new Shell { Registrar = commands.Register }.Initialize();
            TextWriter console = Console.Out;
            var log = new StringWriter();
            // Console output is captured because the shell reports results and errors there; the
            // finally restores the original writer even if a submit throws.
            Console.SetOut(log);
            try
            {
                DebugLogView.Submit("add 2 3");
                DebugLogView.Submit("fail");
                DebugLogView.Submit("nope 1");
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Contains("[Shell] Evaluate 5.", log.ToString());
            Assert.Contains("[Shell] Evaluate cmd error", log.ToString());
            Assert.Contains("boom", log.ToString());
            // An unregistered command name must be reported by name rather than raising.
            Assert.Contains("[Shell] Not found cmd handler nope", log.ToString());
        }
    }
}
