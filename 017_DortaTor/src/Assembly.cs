using System.Runtime.CompilerServices;
using System.Resources;

[assembly: SuppressIldasm()]
