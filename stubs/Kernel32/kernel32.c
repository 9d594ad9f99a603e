/* Stand-in for Windows' Kernel32.dll, mapped to by PDF2TextConverter.exe.config. A program started
   from a shell already writes to that shell, so attaching to its console always succeeds. */
int AttachConsole(int processId)
{
    return 1;
}
