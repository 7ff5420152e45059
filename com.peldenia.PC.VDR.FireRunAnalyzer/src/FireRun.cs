/*
 * Turns a sequence of vehicle recorder snapshots into a timeline of fire-run stages, then splits
 * that timeline into runs. AssignStages takes the markers that generateMarkers builds from the
 * snapshots and labels each one from its record-break, parking brake, motion and emergency-master
 * flags, in three ordered passes. It then merges neighbouring markers of equal stage, and
 * ParseIntoRuns reads that merged timeline. The private find* helpers scan a marker list forward
 * or backward from an index for flag changes, returning an index, or -1 or a boundary index when
 * nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace com.peldenia.PC.VDR.FireRunAnalyzer {
	public partial class FireRun : LRDescription<FireRun.Stage> {
		/// <summary>
		/// Both delays are compared directly against a difference in DateTime ticks in
		/// findDispatchStart, and the gap must exceed both.
		/// </summary>
		private const int EMASTER_DELAY = 3;
		private const int PARKBRAKE_DELAY = 3;
		private const int VSPEED_MINIMUM = 10;

		public static Boolean isMoving(Stage stage) {
			switch (stage) {
				case Stage.RESPONSE:
				case Stage.NE_TRAVEL:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// NE_TRAVEL counts as moving but not as emergency, and SCENE as emergency but not moving.
		/// </summary>
		public static Boolean isEmergency(Stage stage) {
			switch (stage) {
				case Stage.RESPONSE:
				case Stage.SCENE:
					return true;
				default:
					return false;
			}
		}

		public enum Stage {
			[com.peldenia.PC.VDR.LRDescription("MUSTERING")]
			MUSTERING,
			[com.peldenia.PC.VDR.LRDescription("RESPONSE")]
			RESPONSE,
			[com.peldenia.PC.VDR.LRDescription("SCENE")]
			SCENE,
			[com.peldenia.PC.VDR.LRDescription("NE_TRAVEL")]
			NE_TRAVEL,
			[com.peldenia.PC.VDR.LRDescription("PARKED")]
			PARKED,
			[com.peldenia.PC.VDR.LRDescription("UNKNOWN")]
			UNKNOWN,
			BREAK,
			ERROR,
			ANY,
			/// <summary>
			/// Not a stage of a marker: counting it counts the times the timeline leaves an
			/// emergency stage (see isEmergency).
			/// </summary>
			EmergencyConditionExit
		}

		public static FireRun Singleton = new FireRun();
		public static String GetDescription(Stage value) {
			return Singleton[value];
		}

		/// <summary>
		/// Returns an empty timeline when there are no markers, because the merge below reads
		/// markers[0]. The passes must run in this order: the second can only upgrade markers the
		/// first labelled NE_TRAVEL, and the third only sees RESPONSE once the second has run.
		/// </summary>
		public static Timeline AssignStages(IEnumerable<VDRecordCache.Snapshot> snapshotIter) {
			List<Timeline.Marker> markers = generateMarkers(snapshotIter);

			if (markers.Count == 0) {
				return new Timeline();
			}

			// A record break overrides the flags, and PARKED needs the brake on and no motion, so
			// a moving marker with the brake on still counts as travel.
			for (int i = 0; i < markers.Count; i++) {
				if (markers[i].IsRecordBreak) {
					markers[i].Stage = Stage.BREAK;
				} else if ( markers[i].IsParkbrakeOn && !markers[i].IsMoving) {
					markers[i].Stage = Stage.PARKED;
				} else {
					markers[i].Stage = Stage.NE_TRAVEL;
				}
			}

			// if Non-Emergency Travel and EMaster On, Travel goes to Response
			for (int i = 0; i < markers.Count; i++) {
				if (markers[i].Stage == Stage.NE_TRAVEL && markers[i].IsEmasterOn) {
					markers[i].Stage = Stage.RESPONSE;
				}
			}

			// if Parked but prior Travel or Response, set to Scene
			for (int i = 0; i < markers.Count; i++) {
				// The pass runs forward and rewrites in place, so the label spreads: RESPONSE,
				// PARKED(master on), PARKED(master on) becomes RESPONSE, SCENE, SCENE, and a
				// parked marker with the master off stops the chain.
				if (markers[i].Stage == Stage.PARKED && markers[i].IsEmasterOn && i > 0) {
					if (markers[i-1].Stage == Stage.RESPONSE || markers[i-1].Stage == Stage.SCENE) {
						markers[i].Stage = Stage.SCENE;
					}
				}
			}

			// convert marker sequence into timeline grouping timeslots
			Timeline timeline = new Timeline();
			// Equal neighbours collapse into the first marker of their group, which takes the last
			// one's EndTime: NE_TRAVEL 10:00-10:01, NE_TRAVEL 10:01-10:03, PARKED gives NE_TRAVEL
			// 10:00-10:03, PARKED. Add(Marker) does not sort, so input order is kept.
			timeline.Add(markers[0]);

			for (int j = 1; j < markers.Count; j++) {
				if (markers[j].Stage != timeline.Last().Stage) {
					timeline.Add(markers[j]);
				} else {
					timeline.Last().EndTime = new DateTime(markers[j].EndTime.Ticks);
				}
			}

			return timeline;
		}

		/// <summary>
		/// A run starts only at a RESPONSE entry, with a directly preceding MUSTERING entry, or at
		/// an NE_TRAVEL entry; no other entry starts a run. Runs hold the same Marker objects as
		/// the input.
		/// </summary>
		public static List<Timeline> ParseIntoRuns(Timeline stageTimeline) {
			List<Timeline> runList = new List<Timeline>();
			Boolean searching = false;

			for (int i = 0; i < stageTimeline.Count; i++) {
				Timeline tripRun = new Timeline();

				if (stageTimeline[i].Stage == Stage.RESPONSE) {
					if (i > 0 && stageTimeline[i-1].Stage == Stage.MUSTERING) { // include prior state
						tripRun.Add(stageTimeline[i-1]);
					}

					tripRun.Add(stageTimeline[i]);
					searching = true;
					i++;

					while (searching) {
						// Reaching the end closes the run, and the outer loop then stops because i
						// is already past the last index.
						if (i >= stageTimeline.Count) {
							searching = false;
							runList.Add(tripRun);
							break;
						}

						switch (stageTimeline[i].Stage) {
							case Stage.RESPONSE:
							case Stage.MUSTERING:
							case Stage.BREAK:
								// Steps back so the outer loop's i++ lands on this entry and it
								// can start the next run; RESPONSE, SCENE, PARKED, RESPONSE gives
								// two runs, the first ending at PARKED.
								i--;
								searching = false;
								runList.Add(tripRun);
								break;
							default:
								tripRun.Add(stageTimeline[i]);
								i++;
								break;
						}
					}
				} else if (stageTimeline[i].Stage == Stage.NE_TRAVEL) {
					// A trip run is at most PARKED, NE_TRAVEL, PARKED, and a parked entry can end
					// one trip and also start the next when NE_TRAVEL follows it.
					if (i > 0 && stageTimeline[i-1].Stage == Stage.PARKED) { // include prior state
						tripRun.Add(stageTimeline[i-1]);
					}

					tripRun.Add(stageTimeline[i]);

					if (i + 1 < stageTimeline.Count && stageTimeline[i+1].Stage == Stage.PARKED) { // include next state
						tripRun.Add(stageTimeline[i+1]);
						// Skips the parked period taken as the trailing state, so it is not
						// examined again; any other following entry, such as a response, is.
						i++;
					}


					runList.Add(tripRun);
				}
			}

			return runList;
		}

		/// <summary>
		/// Keys are start times, so two markers starting at the same instant make Dictionary.Add
		/// throw ArgumentException.
		/// </summary>
		public Dictionary<DateTime, Stage> Sparsify(Timeline timeline) {
			Dictionary<DateTime, Stage> map = new Dictionary<DateTime, Stage>();
			foreach ( Timeline.Marker mark in timeline ) {
				map.Add(mark.StartTime, (mark.IsRecordBreak ? Stage.BREAK : mark.Stage));
			}

			return map;
		}

		/// <summary>
		/// Walks backward, testing motion first: a stationary marker, even a record break, ends the
		/// walk at the index after it. A moving marker with the brake on that starts more than both
		/// delays in ticks before the start marker is returned itself, as is a moving record break.
		/// Returns 0 if all markers back to index 0 move.
		/// </summary>
		private int findDispatchStart(int startIndex, List<Timeline.Marker> markers) {
			for ( int i = startIndex; i >= 0; i-- ) {
				Timeline.Marker m = markers[i];
				// the time difference is from the location in time we're looking for, which will be the alarm
				int ticksDelta = (int) (markers[startIndex].StartTime.Ticks - m.StartTime.Ticks);

				// when we've reached the start of the chain, udpate the index
				if (!m.IsMoving) {
					return i+1;
				}

				// have user dispatched and driven the apparatus forward already?
				if ( m.IsParkbrakeOn && ticksDelta > PARKBRAKE_DELAY && ticksDelta > EMASTER_DELAY) {
					return i;
				}

				// when the record-breaks occur, its a good time to stop
				if ( m.IsRecordBreak ) {
					return i;
				}
			}

			return 0;
		}

		/// <summary>
		/// If no marker has the brake on, the master off or a record break, returns the last index,
		/// which is -1 for an empty list.
		/// </summary>
		private int findDispatchEnd(int startIndex, List<Timeline.Marker> markers) {
			for ( int i = startIndex; i < markers.Count; i++ ) {
				Timeline.Marker m = markers[i];
				if ( m.IsParkbrakeOn || !m.IsEmasterOn || m.IsRecordBreak ) {
					return i;
				}
			}

			return markers.Count - 1;
		}

		/// <summary>
		/// Gives startIndex + 1 when startIndex itself is a break, and 0 when no break precedes it.
		/// </summary>
		private int findMusteringStart(int startIndex, List<Timeline.Marker> markers) {
			for ( int i = startIndex; i >= 0; i-- ) {
				Timeline.Marker m = markers[i];
				if ( m.IsRecordBreak ) {
					return i+1;
				}
			}

			return 0;
		}

		private int findSceneStart(int startIndex, List<Timeline.Marker> markers) {
			for ( int i = startIndex; i < markers.Count; i++ ) {
				if ( markers[i].IsRecordBreak ) {
					return -1;
				}

				if ( markers[i].IsEmasterOn && markers[i].IsParkbrakeOn ) {
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// A both-off marker is taken before a record break at the same index. Walking back then
		/// returns the index after the nearest stationary marker: with 4 stationary, 5 to 7 moving
		/// and 7 both off, the result is 5. A stationary zero gives its own index + 1, and no zero
		/// gives -1.
		/// </summary>
		private int findSceneEnd(int startIndex, List<Timeline.Marker> markers) {
			int smallestZeroPosition = -1;

			for ( int i = startIndex; i < markers.Count; i++ ) {
				if (!markers[i].IsEmasterOn && !markers[i].IsParkbrakeOn) {
					smallestZeroPosition = i;
					break;
				}

				if ( markers[i].IsRecordBreak ) {
					return i;
				}
			}

			for ( int i = smallestZeroPosition; i >= 0; i-- ) {
				if (!markers[i].IsMoving) {
					return i+1;
				}
			}

			return smallestZeroPosition;
		}

		private int findTripStart(int startIndex, List<Timeline.Marker> markers) {
			for ( int i = startIndex; i < markers.Count; i++ ) {
				if ( markers[i].IsRecordBreak ) {
					return -1;
				}

				if ( !markers[i].IsParkbrakeOn && !markers[i].IsEmasterOn ) {
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Unlike findTripStart, a record break is returned as an end rather than giving -1.
		/// </summary>
		private int findTripEnd(int startIndex, List<Timeline.Marker> markers) {
			for ( int i = startIndex; i < markers.Count; i++ ) {
				if ( markers[i].IsRecordBreak || markers[i].IsEmasterOn || markers[i].IsParkbrakeOn ) {
					return i;
				}
			}

			return -1;
		}

		private int findNextRecordBreak(int startIndex, List<Timeline.Marker> markers) {
			for ( int i = startIndex; i < markers.Count; i++ ) {
				if (markers[i].IsRecordBreak) {
					return i;
				}
			}

			return markers.Count-1;
		}

		private int findEmasterOff(int startIndex, List<Timeline.Marker> markers) {
			for ( int i = startIndex; i < markers.Count; i++ ) {
				if (!markers[i].IsEmasterOn) {
					return i;
				}
			}

			return -1;
		}

		private int findParkBrakeOff(int startIndex, List<Timeline.Marker> markers) {
			for ( int i = startIndex; i < markers.Count; i++ ) {
				if (!markers[i].IsParkbrakeOn) {
					return i;
				}
			}

			return -1;
		}

        /// <summary>
        /// A snapshot with an empty Records collection counts as a record break.
        /// </summary>
        private static bool isRecordBreak(VDRecordCache.Snapshot snapshot) {
            return snapshot.Records.Count == 0;
        }

    }
}
