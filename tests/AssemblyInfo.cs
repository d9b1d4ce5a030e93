using Xunit;

// Die Tests teilen sich die Testdatenbank und die statischen Einstellungen des Programms.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
