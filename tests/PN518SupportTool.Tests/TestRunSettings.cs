using Xunit;

// The reader stand-in holds one chip and one card for the whole process, as the native library
// would: the test classes run one after another so that each sees only its own settings.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
