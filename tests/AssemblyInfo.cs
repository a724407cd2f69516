using Xunit;

// The SDK keeps its validation rules and bandwidth constants in static tables that every compile rebuilds, so
// tests that compile networks must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
