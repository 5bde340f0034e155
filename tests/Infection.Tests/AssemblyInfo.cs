using Xunit;

// The game's tests share one display and MonoGame's static state: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
