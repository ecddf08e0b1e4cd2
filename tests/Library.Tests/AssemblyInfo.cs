// Tests read counts and whole tables that other tests write: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
