// The test classes run one after another: protobuf-net 2.4 prepares its type model lazily, and two classes
// (de)serialising their first records at the same time can get a partly prepared model.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
