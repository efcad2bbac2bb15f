// The test classes run one after another: the HID stand-in gives a receiver 300 ms to answer its descriptor
// query, and with the other classes running at the same time on two cores the answer now and then came too
// late, so the receiver was not found and every DeviceTests case failed.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
