/*
 * Bundles two channel bounds, created eagerly so never null, and a histogram array left null until
 * assigned.
 */
namespace ApplicationWaveForm {
    class MeasurementReturnValues {
        public MeasurementReturnValues() { }
        internal AmpTimeMeasurementBounds ChABounds
            = new AmpTimeMeasurementBounds();
        internal AmpTimeMeasurementBounds ChBBounds
            = new AmpTimeMeasurementBounds();
        internal long[] Histogram;
    }
}
