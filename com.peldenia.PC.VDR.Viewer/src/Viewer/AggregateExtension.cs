using System;
using System.Collections.Generic;
using System.Linq;

namespace com.peldenia.PC.VDR.Viewer
{
    public static class AggregateExtension
    {
        // method enables us to pick an aggregate method from a pool at runtime
        // this way, we don't need to hard-code which one to use during complex recursive processes
        public static float AggregateFloats(this IEnumerable<float> floatIter, Aggregate.FloatTypes aggregateType)
        {
            // Max, Min and Average throw InvalidOperationException on an empty sequence, so
            // callers must supply at least one value.
            switch (aggregateType)
            {
                case Aggregate.FloatTypes.MAXIMUM:
                    {
                        return floatIter.Max();
                    }
                case Aggregate.FloatTypes.MINIMUM:
                    {
                        return floatIter.Min();
                    }
                case Aggregate.FloatTypes.AVERAGE:
                    {
                        return floatIter.Average();
                    }
                default:
                    {
                        // A FloatTypes value without its own case reaches this throw.
                        throw new NotImplementedException("aggregateType " + aggregateType + " not available");
                    }
            }
        }

    }
}
