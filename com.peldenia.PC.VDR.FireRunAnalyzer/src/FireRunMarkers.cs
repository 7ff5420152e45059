using System;
using System.Collections.Generic;

namespace com.peldenia.PC.VDR.FireRunAnalyzer {
	public partial class FireRun {
		/// <summary>
		/// One marker per snapshot, in time order, each covering the snapshot's second.
		/// A signal the snapshot does not hold keeps its last value; the stage is left UNKNOWN for
		/// AssignStages to set.
		/// </summary>
		private static List<Timeline.Marker> generateMarkers(IEnumerable<VDRecordCache.Snapshot> snapshots) {
			List<Timeline.Marker> markers = new List<Timeline.Marker>();
			bool emaster = false, parkbrake = false, moving = false, engine = false;
			IVDRecord record;

			foreach (VDRecordCache.Snapshot snapshot in snapshots) {
				if (snapshot.Records.TryGetValue(MsgID.EMASTER, out record)) {
					emaster = ((IVDRecord<bool>)record).RecordValue;
				}
				if (snapshot.Records.TryGetValue(MsgID.PARKBRAKE, out record)) {
					parkbrake = ((IVDRecord<bool>)record).RecordValue;
				}
				if (snapshot.Records.TryGetValue(MsgID.VSPEED, out record)) {
					moving = ((IVDRecord<float>)record).RecordValue >= VSPEED_MINIMUM;
				}
				if (snapshot.Records.TryGetValue(MsgID.ENGINERPM, out record)) {
					engine = ((IVDRecord<float>)record).RecordValue > 0;
				}

				Timeline.Marker marker = new Timeline.Marker(Stage.UNKNOWN, snapshot.DateTime, snapshot.DateTime.AddSeconds(1));
				marker.IsRecordBreak = isRecordBreak(snapshot);
				marker.IsEmasterOn = emaster;
				marker.IsParkbrakeOn = parkbrake;
				marker.IsMoving = moving;
				marker.IsEngineOn = engine;
				markers.Add(marker);
			}

			markers.Sort();
			return markers;
		}
	}
}
