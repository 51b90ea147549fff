/*
 * Stand-in for the Windows calls the suite reaches through kernel32.dll and shell32.dll
 * (LoadLibrary, GetProcAddress, FreeLibrary, GetShortPathName, SHChangeNotify), so that the
 * licence wrappers of Calsaria.Support and bradaLor's FileAssociation run under Mono on Linux.
 * Mono maps the two DLL names to this library through the dllmap of Calsaria.Support.dll.config
 * and bradaLor.exe.config.
 */
#include <dlfcn.h>
#include <limits.h>
#include <string.h>
#include <sys/stat.h>

/* Windows paths use backslashes; the same path with slashes names the file here. */
static int to_unix_path(const char *path, char *unix_path)
{
	size_t i;

	if (path == NULL || strlen(path) >= PATH_MAX)
		return 0;
	for (i = 0; path[i] != '\0'; i++)
		unix_path[i] = path[i] == '\\' ? '/' : path[i];
	unix_path[i] = '\0';
	return 1;
}

/* Loads a shared library; returns its handle, or NULL when it cannot be loaded. */
void *LoadLibrary(const char *path)
{
	char unix_path[PATH_MAX];

	if (!to_unix_path(path, unix_path))
		return NULL;
	return dlopen(unix_path, RTLD_NOW | RTLD_LOCAL);
}

/* Address of an exported function, or NULL when the library does not export it. */
void *GetProcAddress(void *module, const char *name)
{
	if (module == NULL)
		return NULL;
	return dlsym(module, name);
}

/* Non-zero on success, as Windows' BOOL. */
int FreeLibrary(void *module)
{
	return module != NULL && dlclose(module) == 0;
}

/*
 * Linux has no 8.3 names: the short path of a path is the path itself. As on Windows, a path
 * that does not exist gives 0; a buffer too small gives the size needed (with the terminating
 * zero) and is left alone; otherwise the path is copied and its length returned.
 */
unsigned int GetShortPathName(const char *long_path, char *short_path, unsigned int buffer_length)
{
	char unix_path[PATH_MAX];
	struct stat st;
	size_t length;

	if (!to_unix_path(long_path, unix_path) || stat(unix_path, &st) != 0)
		return 0;
	length = strlen(long_path);
	if (short_path == NULL || length >= buffer_length)
		return (unsigned int) length + 1;
	memcpy(short_path, long_path, length + 1);
	return (unsigned int) length;
}

/* There is no shell to tell about changed file associations. */
int SHChangeNotify(int event_id, int flags, void *item1, void *item2)
{
	return 0;
}
