using Xunit;

// The engine is one shared world, as in Unity, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
