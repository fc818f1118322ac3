/* Stand-in for Windows' kernel32.dll, holding only SetDllDirectory, which reports success:
   here the program's own resolver finds its native libraries. */
int SetDllDirectory(const void *path)
{
    return 1;
}
