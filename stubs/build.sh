#!/usr/bin/env bash
# Builds the Windows API stand-ins of stubs/ (run it before starting a program or the tests; .ci/run runs it):
# - kernel32/libkernel32.so and user32/libuser32.so (with the name libUser32.so, for DllImport("User32.dll")),
#   found by Mono through LD_LIBRARY_PATH;
# - ptyserial/libptyserial.so (LD_PRELOAD), the modem lines of the simulator's serial ptys for Mono's SerialPort;
# - gdipath/libgdipath.so (LD_PRELOAD), '\' read as '/' in the paths System.Drawing hands to libgdiplus, and
#   gdipath/mono-config (MONO_CONFIG), Mono's configuration with System.Drawing's GdipDeleteFont taken from it;
# - namedmutex/libmono-profiler-namedmutex.so, the Mono profiler module that makes named mutexes seen across processes;
# - shellexec/libmono-profiler-shellexec.so, the Mono profiler module that stands in for the shell's part of Process.Start;
# - System.Management/bin/System.Management.dll, the WMI stand-in that MONO_PATH puts before Mono's GAC.
set -euo pipefail
STUBS="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"

gcc -O2 -Wall -shared -fPIC -pthread -o "$STUBS/kernel32/libkernel32.so" "$STUBS/kernel32/kernel32.c"
gcc -O2 -Wall -shared -fPIC -pthread -o "$STUBS/user32/libuser32.so" "$STUBS/user32/user32.c"
ln -sf libuser32.so "$STUBS/user32/libUser32.so"
gcc -O2 -Wall -shared -fPIC -o "$STUBS/ptyserial/libptyserial.so" "$STUBS/ptyserial/ptyserial.c" -ldl
gcc -O2 -Wall -shared -fPIC -pthread -o "$STUBS/gdipath/libgdipath.so" "$STUBS/gdipath/gdipath.c" -ldl
sed "s#^\(\s*\)\(<dllmap dll=\"gdiplus\" target=\)#\1<dllmap dll=\"gdiplus\"><dllentry dll=\"$STUBS/gdipath/libgdipath.so\" name=\"GdipDeleteFont\" target=\"GdipDeleteFontOffFinalizer\"/></dllmap>\n\1\2#" \
  /etc/mono/config > "$STUBS/gdipath/mono-config"
gcc -O2 -Wall -shared -fPIC -I/usr/include/mono-2.0 -o "$STUBS/namedmutex/libmono-profiler-namedmutex.so" "$STUBS/namedmutex/namedmutex.c"
gcc -O2 -Wall -shared -fPIC -I/usr/include/mono-2.0 -o "$STUBS/shellexec/libmono-profiler-shellexec.so" "$STUBS/shellexec/shellexec.c"

dotnet build "$STUBS/System.Management/System.Management.csproj" -nologo -v q

