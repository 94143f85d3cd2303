/*
 * Maps the four predefined Win32 registry root key handles to their numeric values.
 */
namespace OpenNETCF.Win32
{
    internal enum RootKeys : uint
    {
        ClassesRoot = 0x80000000, //HKEY_CLASSES_ROOT
        CurrentUser = 0x80000001, //HKEY_CURRENT_USER
        LocalMachine = 0x80000002, //HKEY_LOCAL_MACHINE
        Users = 0x80000003 //HKEY_USERS
    }
}
