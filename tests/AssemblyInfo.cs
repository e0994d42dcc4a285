// WinForms under Mono does not take windows on several threads at once: the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
