/*
 * Tests the transport layer: frame building across chunks, dispatchers that pair replies with
 * dialogs, V-MUX frame flags, and SortedCollection's ordering and search. LoopTranceiver stands in
 * for the link: whatever is written goes to a function, and that function's answer comes back as
 * received data on a thread-pool thread. Each dispatcher test starts its dispatcher before the
 * first dialog and stops or disposes it at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using com.peldenia.PC.Transports;
using com.peldenia.PC.Transports.VDR;
using VMUX = com.peldenia.PC.Transports.VMUX;
using com.peldenia.PC.Util;
using NUnit.Framework;

namespace com.peldenia.PC.Tests
{
    /// <summary>
    /// A transceiver that hands written bytes to a function and raises its answer as received data.
    /// </summary>
    class LoopTranceiver : ITranceiver
    {
        /// <summary>
        /// When this is null, or returns null, written bytes get no answer; the timeout checks rely
        /// on that.
        /// </summary>
        public Func<IList<byte>, IList<byte>> Answer;
        public bool IsOpen { get; private set; }
        public void Open() { IsOpen = true; }
        public void Close() { IsOpen = false; }
        public event DataReadHandler DataReadEvent;

        public void WriteData(IList<byte> data)
        {
            // The answer is raised on a pool thread, so it arrives after WriteData has returned,
            // as it would from a real link.
            IList<byte> answer = Answer == null ? null : Answer(data);
            if (answer != null)
                ThreadPool.QueueUserWorkItem(_ => DataReadEvent(new DataReadEventArgs { Event = DataReadEventArgs.EventType.DATA, Data = answer.ToArray() }));
        }
    }

    [TestFixture]
    public class TransportsTests
    {
        [Test]
        public void FramesAreReadBackWithEscapesAcrossChunks()
        {
            // 0xAA as the sequence number and as the checksum's low byte is escaped on the wire.
            IList<byte> bytes = new Ack(0xAA).GetBytes();
            Assert.That(bytes.Count, Is.EqualTo(10));
            VDRMessageBuilder builder = new VDRMessageBuilder();
            // The first four bytes make no message; the frame completes with the rest.
            Assert.That(builder.AddBytes(bytes.Take(4).ToList()).Count, Is.EqualTo(0));
            Queue<IMessage> built = builder.AddBytes(bytes.Skip(4).ToList());
            Ack ack = (Ack)built.Dequeue();
            Assert.That(ack.SequenceNumber, Is.EqualTo(0xAA));
            Assert.That(ack.Command, Is.EqualTo(CommandValue.ACK));

            // A bad checksum drops the frame.
            List<byte> bad = new Error().GetBytes().ToList();
            // The last byte is incremented, leaving the frame otherwise unchanged.
            bad[bad.Count - 1]++;
            Assert.That(new VDRMessageBuilder().AddBytes(bad).Count, Is.EqualTo(0));
        }

        [Test]
        public void DialogGetsItsReplyOrTimesOut()
        {
            LoopTranceiver link = new LoopTranceiver();
            // The two-second timeout is the default for dialogs that pass no timeout of their own.
            WaitingMessageDispatcher dispatcher = new WaitingMessageDispatcher(new VDRMessageBuilder(), link, TimeSpan.FromSeconds(2));
            List<IMessage> unsolicited = new List<IMessage>();
            dispatcher.AsynchronousMessageReceived += unsolicited.Add;
            dispatcher.Start();

            // The answer carries the request's sequence number (byte 2), preceded by a stray ack.
            link.Answer = sent => new Ack((byte)(sent[2] + 1)).GetBytes().Concat(new Ack(sent[2]).GetBytes()).ToList();
            Ping ping = new Ping();
            IMessage reply = dispatcher.InitiateDialog(ping);
            Assert.That(reply, Is.InstanceOf<Ack>());
            Assert.That(((Ack)reply).SequenceNumber, Is.EqualTo(ping.SequenceNumber));
            Assert.That(unsolicited.Count, Is.EqualTo(1));

            link.Answer = null;
            DateTime start = DateTime.Now;
            Assert.That(dispatcher.InitiateDialog(new Ping(), TimeSpan.FromMilliseconds(300)), Is.Null);
            // A lower bound of 250 ms rather than 300 leaves slack for timer granularity.
            Assert.That(DateTime.Now - start, Is.GreaterThanOrEqualTo(TimeSpan.FromMilliseconds(250)));
            dispatcher.Stop();
        }

        /// <summary>A V-MUX ping reply from a node: the ping's frame with the reply command.</summary>
        static byte[] PingReply(ushort node)
        {
            byte[] frame = new VMUX.PCPing(node).GetBytes().ToArray();
            frame[2] += 4;
            frame[5] += 4;
            return frame;
        }

        [Test]
        public void DialogMessagesStayWithTheDialog()
        {
            // A reply the ping waits on (node 12345) belongs to the dialog, not to the listeners.
            LoopTranceiver link = new LoopTranceiver();
            MessageDispatcher dispatcher = new MessageDispatcher(new VMUX.VMUXMessageBuilder(), link, TimeSpan.FromSeconds(2));
            List<IMessage> unsolicited = new List<IMessage>();
            dispatcher.AsynchronousMessageReceived += unsolicited.Add;
            dispatcher.Start();
            // Node 12345's reply arrives first, yet the dialog returns node 7's, and neither reply
            // reaches the listeners.
            link.Answer = sent => PingReply(12345).Concat(PingReply(7)).ToList();
            Assert.That(((VMUX.PCPingReply)dispatcher.InitiateDialog(new VMUX.PCPing(7))).NodeNumber, Is.EqualTo(7));
            Assert.That(unsolicited, Is.Empty);
            dispatcher.Stop();
        }

        class Flags : VMUX.PCGetEmbeddedVersion
        {
            /// <summary>
            /// The base constructor sets both flags, and the setters then clear them; the test
            /// checks that clearing leaves the command unchanged.
            /// </summary>
            public Flags() : base(true, true) { State = false; Extended = false; }
        }

        [Test]
        public void FrameFlagsClearOnTheirOwn()
        {
            Flags frame = new Flags();
            Assert.That(frame.State, Is.False);
            Assert.That(frame.Extended, Is.False);
            Assert.That(frame.Command, Is.EqualTo(VMUX.CommandValue.PC_GET_EMBEDDED_VERSION));
        }

        [Test]
        public void RecorderDispatcherKeepsTheTimeoutAndClosesTheLink()
        {
            LoopTranceiver link = new LoopTranceiver();
            VDRMessageDispatcher dispatcher = new VDRMessageDispatcher(link, TimeSpan.FromSeconds(5));
            dispatcher.Start();
            DateTime start = DateTime.Now;
            Assert.That(dispatcher.InitiateDialog(new Ping(), TimeSpan.FromMilliseconds(300)), Is.Null);
            // The dispatcher is built with five seconds, so finishing in under two shows that the
            // per-call 300 ms timeout was used.
            Assert.That(DateTime.Now - start, Is.LessThan(TimeSpan.FromSeconds(2)));
            dispatcher.Dispose();
            Assert.That(link.IsOpen, Is.False);
        }

        class Keyed : IComparable<Keyed>
        {
            public int Key; public string Tag;
            public int CompareTo(Keyed other) { return Key.CompareTo(other.Key); }
        }

        class KeyComparer : IComparer<Keyed>
        {
            public int Target;
            // Reads only the element, as the recording reader's comparer does.
            public int Compare(Keyed x, Keyed y) { return x.Key.CompareTo(Target); }
        }

        [Test]
        public void SortedCollectionKeepsOrderAndSearches()
        {
            SortedCollection<Keyed> items = new SortedCollection<Keyed>();
            foreach (int key in new[] { 5, 1, 3, 3 })
                items.Add(new Keyed { Key = key, Tag = "first" + key });
            // The new key 3 is placed after the existing 3s, giving keys 1, 3, 3, 3, 5 with "last"
            // at index 3.
            items.Add(new Keyed { Key = 3, Tag = "last" });
            Assert.That(items.Select(i => i.Key), Is.EqualTo(new[] { 1, 3, 3, 3, 5 }));
            Assert.That(items[3].Tag, Is.EqualTo("last"));

            Assert.That(items.BinarySearch(null, new KeyComparer { Target = 5 }), Is.EqualTo(4));
            // A missing target gives the complement of its insertion point: 4 falls between index
            // 3 (key 3) and index 4 (key 5), giving ~4; 0 gives ~0; 9 gives ~5, past the last of
            // five items.
            Assert.That(items.BinarySearch(null, new KeyComparer { Target = 4 }), Is.EqualTo(~4));
            Assert.That(items.BinarySearch(null, new KeyComparer { Target = 0 }), Is.EqualTo(~0));
            Assert.That(items.BinarySearch(null, new KeyComparer { Target = 9 }), Is.EqualTo(~5));

            items.Remove(items[0]);
            Assert.That(items.Count, Is.EqualTo(4));
        }
    }
}
