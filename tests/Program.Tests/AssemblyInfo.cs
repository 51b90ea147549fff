using Xunit;

// WinForms windows under one Xvfb display, settings files and named mutexes are shared by the tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
