/* Stand-in for kernel32's CloseHandle where the OS is not Windows: the handles that stubs/native/advapi32.c
 * gives out hold nothing, so closing one always succeeds. */
int CloseHandle(void *handle) { return 1; }
