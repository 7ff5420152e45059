using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using com.peldenia.PC.Util;
using com.peldenia.PC.Util.Application;
using com.peldenia.PC.Util.ComponentModel;
using com.peldenia.PC.Util.IEnumerable;
using NUnit.Framework;

namespace com.peldenia.PC.Tests
{
    [TestFixture]
    public class UtilTests
    {
        /// <summary>
        /// A job's Prepare runs before its Work, however quickly the worker picks it up, and jobs
        /// queued from several threads at once all run.
        /// </summary>
        [Test]
        public void QueuedJobsRunPreparedAndNoneIsLost()
        {
            ApplicationThreadManager manager = new ApplicationThreadManager();
            manager.Start();
            try
            {
                List<string> steps = new List<string>();
                manager.QueueItem(new ApplicationAction
                {
                    Prepare = () => { Thread.Sleep(200); lock (steps) steps.Add("prepare"); },
                    Work = () => { lock (steps) steps.Add("work"); },
                    Finish = () => { lock (steps) steps.Add("finish"); }
                });
                Assert.That(manager.Working.WaitOne(5000), Is.True);
                Assert.That(steps, Is.EqualTo(new[] { "prepare", "work", "finish" }));

                int done = 0;
                Thread[] queuers = Enumerable.Range(0, 4).Select(t => new Thread(() =>
                {
                    for (int i = 0; i < 5000; i++)
                        manager.QueueItem(new ApplicationAction { Work = () => Interlocked.Increment(ref done) });
                })).ToArray();
                foreach (Thread queuer in queuers) queuer.Start();
                foreach (Thread queuer in queuers) queuer.Join();
                SpinWait.SpinUntil(() => done == 20000, 20000);
                Assert.That(done, Is.EqualTo(20000));
            }
            finally
            {
                manager.Stop();
            }

            // Two jobs in one drain, where an abort lands after the first one's Work (in Finish):
            // the second still runs and Working is set.
            manager = new ApplicationThreadManager();
            bool secondRan = false;
            manager.QueueItem(new ApplicationAction { Finish = () => Thread.CurrentThread.Abort() });
            manager.QueueItem(new ApplicationAction { Work = () => secondRan = true });
            manager.Start();
            try
            {
                Assert.That(manager.Working.WaitOne(5000), Is.True);
                Assert.That(secondRan, Is.True);
            }
            finally
            {
                manager.Stop();
            }
        }

        class Described : FormatableTypeDescriptor
        {
            protected override object[] FormatArgs { get { return new object[0]; } }
            public DayOfWeek Day { get; set; }
        }

        [Test]
        public void EnumsShowWithOrWithoutDescriptions()
        {
            // A plain enum property keeps the default converter, which shows the member name.
            PropertyDescriptor day = TypeDescriptor.GetProperties(new Described())["Day"];
            Assert.That(day.Converter.ConvertToString(DayOfWeek.Monday), Is.EqualTo("Monday"));
            // A value that names no single member shows as its number.
            Assert.That(EnumValueConverter.GetEnumDescription((DayOfWeek)9), Is.EqualTo("9"));
        }

        [Test]
        public void Friendly24EncodesAndDecodesAtAnyIndex()
        {
            Friendly24Encoding encoding = new Friendly24Encoding();
            // "1A" is 1 + 10 * 24 = 241, one byte; "0" is zero, also one byte.
            byte[] bytes = { 9, 9, 9 };
            Assert.That(encoding.GetBytes("1A".ToCharArray(), 0, 2, bytes, 1), Is.EqualTo(1));
            Assert.That(bytes, Is.EqualTo(new byte[] { 9, 241, 9 }));
            Assert.That(encoding.GetBytes("0"), Is.EqualTo(new byte[] { 0 }));

            char[] chars = { '-', '-', '-', '-' };
            Assert.That(encoding.GetChars(new byte[] { 241 }, 0, 1, chars, 1), Is.EqualTo(2));
            Assert.That(new string(chars), Is.EqualTo("-1A-"));
            Assert.That(encoding.GetString(new byte[] { 0 }), Is.EqualTo("0"));
            // A fourth byte of 0x80 or more is read as a large value: 2^31 takes seven digits.
            Assert.That(encoding.GetString(new byte[] { 0, 0, 0, 0x80 }).Length, Is.EqualTo(7));

            // Lowercase and left-out letters are not Friendly24 digits.
            Assert.Throws<ArgumentException>(() => encoding.GetBytes("1a"));
            Assert.Throws<ArgumentException>(() => encoding.GetBytes("B"));
        }

        [Test]
        public void SequenceHelpersKeepTheirData()
        {
            Assert.That(new[] { 3, 0, 3, 5, 0 }.RemoveDefaults(), Is.EqualTo(new[] { 3, 3, 5 }));

            IList<int> source = new[] { 1, 2 };
            EnumerableExtension.ToArray(source)[0] = 7;
            Assert.That(source[0], Is.EqualTo(1));

            // Runs of non-zero values, summed, each with its closing element; a run of 3 or less gives
            // an empty result set, and the array ends in an open run, closed by its last element.
            Func<int, int, int> collect = (value, sum) => value == 0 ? 0 : sum + value;
            Func<int, int, IEnumerable<int>> result = (closing, sum) => sum > 3 ? new[] { sum, closing } : new int[0];
            Assert.That(new[] { 1, 2, 0, 4, 0, 2, 5 }.SelectManyFromMany(collect, result), Is.EqualTo(new[] { 4, 0, 7, 5 }));
        }
    }
}
