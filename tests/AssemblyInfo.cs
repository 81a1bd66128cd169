// The engine stand-in keeps one world (static state), as a Unity player does: the tests take turns.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
