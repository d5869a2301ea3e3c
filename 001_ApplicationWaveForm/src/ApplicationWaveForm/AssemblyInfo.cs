using System.Runtime.CompilerServices;

// The tests reach the program's internal classes (ScopeBoardInterface, ExternalCRUBoardInterface, ...).
[assembly: InternalsVisibleTo("ApplicationWaveForm.Tests")]
