// Two phones at a time: each test runs real-time processes.
[assembly: Xunit.CollectionBehavior(MaxParallelThreads = 2)]
