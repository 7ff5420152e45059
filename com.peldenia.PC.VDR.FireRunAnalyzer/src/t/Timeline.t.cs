/*
 * NUnit tests for Timeline's Add(stage, time) merging, its start and end times, marker length and
 * ordering. SetUp gives each test a fresh empty timeline, and later times are built as tick
 * offsets from _now so expected values are exact.
 */
using System;
using System.Linq;

using NUnit.Framework;

namespace com.peldenia.PC.VDR.FireRunAnalyzer.t {
	[TestFixture]
	public class Timeline_nunit {
		private Timeline _timeline;
		/// <summary>
		/// Captured when the fixture object is created; tests pass it in and compare against it, so
		/// the actual clock reading does not matter.
		/// </summary>
		private DateTime _now = DateTime.Now;

		[SetUp]
		public void Setup() {
			_timeline = new Timeline();
		}

		[Test]
		public void isEmpty() {
			Assert.AreEqual(0, _timeline.Count);
		}

		[Test]
		public void hasExactlyOneItem() {
			_timeline.Add(FireRun.Stage.RESPONSE, _now);
			Assert.AreEqual(1, _timeline.Count);
		}

		[Test]
		public void startTimeIsNow() {
			_timeline.Add(FireRun.Stage.RESPONSE, _now);
			Assert.AreEqual(_now, _timeline.StartTime);
		}

		[Test]
		public void endTimeIsNow() {
			_timeline.Add(FireRun.Stage.RESPONSE, _now);
			Assert.AreEqual(_now, _timeline.EndTime);
		}

		[Test]
		public void startEndTimeAreSame() {
			_timeline.Add(FireRun.Stage.RESPONSE, _now);
			Assert.AreEqual(_timeline.StartTime, _timeline.EndTime);
		}

		[Test]
		public void addMarkerObject() {
			Timeline.Marker marker = new Timeline.Marker(FireRun.Stage.NE_TRAVEL, _now);
			marker.IsEmasterOn = true;
			_timeline.Add(marker);

			// Count() here is the LINQ extension, which enumerates the timeline instead of reading
			// the Count property.
			Assert.AreEqual(1, _timeline.Count());
		}

		[Test]
		public void addTwoOfSameStage() {
			_timeline.Add(FireRun.Stage.RESPONSE, _now);
			_timeline.Add(FireRun.Stage.RESPONSE, new DateTime(_now.Ticks + 100));
			Assert.AreEqual(1, _timeline.Count);
		}

		[Test]
		public void addTwoDifferentStage() {
			_timeline.Add(FireRun.Stage.RESPONSE, _now);
			_timeline.Add(FireRun.Stage.SCENE, new DateTime(_now.Ticks + 100));
			Assert.AreEqual(2, _timeline.Count);
		}

		[Test]
		public void delta() {
			_timeline.Add(FireRun.Stage.RESPONSE, _now);
			_timeline.Add(FireRun.Stage.RESPONSE, new DateTime(_now.Ticks + 100));
			// Merging the second RESPONSE moves the end to _now + 100 ticks, so the single marker
			// spans 100 ticks.
			Assert.AreEqual(100, _timeline[0].Length.Ticks);
		}

		[Test]
		public void stickyStartTime() {
			_timeline.Add(FireRun.Stage.RESPONSE, _now);
			_timeline.Add(FireRun.Stage.RESPONSE, new DateTime(_now.Ticks + 100));
			Assert.AreEqual(_now, _timeline[0].StartTime);
		}

		[Test]
		public void moveEndTimeForward() {
			_timeline.Add(FireRun.Stage.RESPONSE, _now);
			_timeline.Add(FireRun.Stage.RESPONSE, new DateTime(_now.Ticks + 100));
			Assert.AreEqual(_now.Ticks + 100, _timeline[0].EndTime.Ticks);
		}

		[Test]
		public void moveStartTimeBack() {
			_timeline.Add(FireRun.Stage.RESPONSE, _now);
			_timeline.Add(FireRun.Stage.RESPONSE, new DateTime(_now.Ticks - 100));
			// An earlier time for the same stage moves the start back, while the end stays at
			// _now.
			Assert.AreEqual(_now.Ticks - 100, _timeline[0].StartTime.Ticks);
		}

		[Test]
		public void addTwoStagesUnsorted() {
			_timeline.Add(FireRun.Stage.RESPONSE, _now);
			// MUSTERING starts 100 ticks earlier, so the Sort inside Add moves it to index 0
			// although it was added second.
			_timeline.Add(FireRun.Stage.MUSTERING, new DateTime(_now.Ticks - 100));

			Assert.AreEqual(FireRun.Stage.MUSTERING, _timeline[0].Stage);
		}

		[Test]
		public void addTwoStagesSorted() {
			_timeline.Add(FireRun.Stage.MUSTERING, new DateTime(_now.Ticks - 100));
			_timeline.Add(FireRun.Stage.RESPONSE, _now);

			Assert.AreEqual(FireRun.Stage.MUSTERING, _timeline[0].Stage);
		}
	}
}
