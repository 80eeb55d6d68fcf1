using Xunit;

// Analysis.Wave keeps its FFT and Parzen tables in static fields, and the forms share one UI thread: run tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
