/*
 * Keeps an ordered list of stage markers, each a time span with a stage plus master, brake,
 * motion, engine and record-break flags. Add(stage, time) builds the list point by point, widening
 * the last marker while the stage repeats and re-sorting by start time. Add(Marker) appends as
 * given, without merging or sorting. StartTime, EndTime and Length read the first and last list
 * entries, so they throw on an empty timeline.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;

namespace com.peldenia.PC.VDR.FireRunAnalyzer {
	public class Timeline : IEnumerable<Timeline.Marker> {

		public class Marker : IComparable {
			private FireRun.Stage _stage;
			private DateTime _startTime, _endTime;
			private Boolean _isEmasterOn;
			private Boolean _isParkbrakeOn;
			private Boolean _isMoving;
			private Boolean _isRecordBreak;
			private Boolean _isEngineOn;

			public Marker(FireRun.Stage stage, DateTime startTime) {
				_stage = stage;
				_startTime = startTime;
				_endTime = startTime;
			}

			public Marker(FireRun.Stage stage, DateTime startTime, DateTime endTime) {
				_stage = stage;
				_startTime = startTime;
				_endTime = endTime;
			}

			public FireRun.Stage Stage {
				get { return _stage; }
				set { _stage = value ; }
			}

			public DateTime StartTime {
				get { return _startTime; }
				set {
					// A start later than the end is refused with an exception rather than
					// adjusted.
					if ( value > EndTime ) throw new NotSupportedException("Unable to set startTime later than endTime");
					_startTime = value;
				}
			}

			public DateTime EndTime {
				get { return _endTime; }
				set {
					// An end before the start is clamped to one second after the start, so this
					// setter never yields a negative Length.
					if (value < _startTime) {
						_endTime = _startTime.AddSeconds(1);
					} else {
						_endTime = value;
					}
				}
			}

			public TimeSpan Length {
				get { return new TimeSpan(EndTime.Ticks - StartTime.Ticks); }
			}

			public Boolean IsEmasterOn {
				get { return _isEmasterOn; }
				set { _isEmasterOn = value; }
			}

			public Boolean IsParkbrakeOn {
				get { return _isParkbrakeOn; }
				set { _isParkbrakeOn = value; }
			}

			public Boolean IsMoving {
				get { return _isMoving; }
				set { _isMoving = value; }
			}

			public Boolean IsEngineOn {
				get { return _isEngineOn; }
				set { _isEngineOn = value; }
			}

			public Boolean IsRecordBreak {
				get { return _isRecordBreak; }
				set { _isRecordBreak = value; }
			}

			public override string ToString() {
				StringBuilder info = new StringBuilder();
				info.Append(_startTime);
				info.Append("-");
				info.Append(_endTime);
				info.Append(" ");

				if (_isRecordBreak) {
					info.Append("__record break__");
				} else {
					info.Append(_stage);
					info.Append(" em:" + _isEmasterOn);
					info.Append(" pk:" + _isParkbrakeOn);
					info.Append(" mv:" + _isMoving);
					info.Append(" en:" + _isEngineOn);
				}

				return info.ToString();
			}

			/// <summary>
			/// Compares by StartTime alone, which List.Sort relies on; markers with equal starts
			/// compare equal, so their order after sorting is not fixed. A non-Marker gives -1.
			/// </summary>
			public int CompareTo(object obj) {
				if (obj == this)
					return 0;
				if (!(obj is Marker))
					return -1;

				Marker otherMarker = (Marker) obj;
				return _startTime.CompareTo(otherMarker.StartTime);
			}
		}

		private List<Marker> _timeline = new List<Marker>();

		public void Add(FireRun.Stage stage, DateTime targetTime) {
			if ( _timeline.Count == 0 || _timeline[_timeline.Count-1].Stage != stage ) {
				_timeline.Add(new Marker(stage, targetTime, targetTime));
			} else {
				// When the stage repeats and some marker of another stage starts exactly at
				// targetTime, the call is dropped with a console warning and returns before
				// sorting.
				foreach ( Marker node in _timeline ) {
					if ( node.Stage != stage && node.StartTime == targetTime ) {
						Console.WriteLine("Warning ... encountered stage already at marker " + targetTime);
						return;
					}
				}

				Marker m = _timeline[_timeline.Count-1];

				// With a marker at t, the same stage at t+100 ticks moves its end to t+100, and at
				// t-100 moves its start back.
				if (targetTime < m.StartTime) {
					m.StartTime = targetTime;
				} else {
					m.EndTime = targetTime;
				}
			}

			// make sure timeline is sorted by date instances
			Sort();
		}

		public void Add(Marker marker) {
			_timeline.Add(marker);
		}

		public int Count { get { return _timeline.Count; } }

		/// <summary>
		/// Takes the first match in list order, which is not time order after unsorted Add(Marker)
		/// calls, or null when none matches.
		/// </summary>
		public Marker GetStage(FireRun.Stage stage, DateTime startTime) {
			return _timeline
				.Where(val => val.StartTime >= startTime && val.Stage == stage)
				.FirstOrDefault();
		}

		/// <summary>
		/// Starts from the first marker's start, so it throws on an empty timeline.
		/// </summary>
		public Marker GetStage(FireRun.Stage stage) {
			return GetStage(stage, this.StartTime);
		}

		public DateTime StartTime { get{ return _timeline[0].StartTime; } }

		public DateTime EndTime { get { return _timeline[_timeline.Count-1].EndTime; } }

		public TimeSpan Length { get { return new TimeSpan(EndTime.Ticks - StartTime.Ticks); } }

		public Marker this[int index] {
			get { return _timeline[index]; }
		}

		public void dump() {
			int i = 0;
			foreach ( Marker mkr in _timeline ) {
				Console.WriteLine("[" + i + "] " + mkr );
				i++;
			}
		}

		public void Sort() {
			_timeline.Sort();
		}

		public void Clear() {
			_timeline.Clear();
		}

		public IEnumerator<Marker> GetEnumerator() {
			return _timeline.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return _timeline.GetEnumerator();
		}
	}
}
