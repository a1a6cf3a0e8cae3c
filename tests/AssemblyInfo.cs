using Xunit;

// Log is process-wide and LogCtl drains it from its own thread, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
