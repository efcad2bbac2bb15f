// The test classes run one after another: 006 keeps its settings and open instruments in static state, and its
// windows share one message loop per thread.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
