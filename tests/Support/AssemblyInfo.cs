using Xunit;

// The client keeps its configuration, audit system and WinForms state in statics: test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
