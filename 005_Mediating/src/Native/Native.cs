/*
 * Internal callback signature taking severity, block, function name and format, and returning int.
 */
namespace Calvalin.Mbm.Native
{
  internal delegate int DbgPrintf( int severity, int block, string funcName, string format );
}
