# Sets up the stand-ins of stubs/ for the programs and the tests (source it from the repository root):
# puts stubs/bin on PATH, links the Windows system-folder programs at '/' (Mono gives an empty
# Environment.SystemDirectory, so "\msiexec.exe" resolves from '/'), and sets MONO_IOMAP.
STUBS="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
export PATH="$STUBS/bin:$PATH"
export MONO_IOMAP=all
export MSIEXEC_PRODUCTS="${MSIEXEC_PRODUCTS:-$STUBS/bin/msiexec.products}"
for prog in msiexec.exe; do
  ln -sf "$STUBS/bin/$prog" "/$prog" 2>/dev/null || true
done
# The USB instruments the Selbera.IO.USB stand-in lists ("<vid> <pid> <location> <endpoint> [name]").
export SELBERA_USB_DEVICES="${SELBERA_USB_DEVICES:-$STUBS/devices/usb-devices.txt}"
# The driver state the pnputil stand-in records and the USB stand-in reads.
export SELBERA_USB_DRIVERS="${SELBERA_USB_DRIVERS:-${TMPDIR:-/tmp}/selbera-usb-drivers.txt}"
# The Windows API stand-ins stubs/build.sh builds: kernel32 and user32 for DllImport, System.Management before Mono's GAC.
[ -f "$STUBS/kernel32/libkernel32.so" ] && [ -f "$STUBS/user32/libuser32.so" ] && [ -f "$STUBS/ptyserial/libptyserial.so" ] && [ -f "$STUBS/gdipath/libgdipath.so" ] && [ -f "$STUBS/gdipath/mono-config" ] && [ -f "$STUBS/namedmutex/libmono-profiler-namedmutex.so" ] && [ -f "$STUBS/shellexec/libmono-profiler-shellexec.so" ] && [ -f "$STUBS/System.Management/bin/System.Management.dll" ] || bash "$STUBS/build.sh"
export LD_LIBRARY_PATH="$STUBS/kernel32:$STUBS/user32${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
# A named Mutex seen by every process of the user, as Windows has it (Mono keeps it in its process): see stubs/namedmutex.
export LD_LIBRARY_PATH="$STUBS/namedmutex:$LD_LIBRARY_PATH"
export MONO_ENV_OPTIONS="--profile=namedmutex${MONO_ENV_OPTIONS:+ $MONO_ENV_OPTIONS}"
# Process.Start of a document, a folder or a '\' path does what the Windows shell does: see stubs/shellexec.
export LD_LIBRARY_PATH="$STUBS/shellexec:$LD_LIBRARY_PATH"
export MONO_ENV_OPTIONS="--profile=shellexec $MONO_ENV_OPTIONS"
export MONO_PATH="$STUBS/System.Management/bin${MONO_PATH:+:$MONO_PATH}"
# The BLE peripherals the BGLib dongle stand-in sees ("<mac> <name> <endpoint> [options]").
export SELBERA_BLE_DEVICES="${SELBERA_BLE_DEVICES:-$STUBS/devices/ble-devices.txt}"
# Mono's SerialPort sets DTR/RTS on open, which a pty (the simulator's serial side) refuses: see stubs/ptyserial.
export LD_PRELOAD="$STUBS/ptyserial/libptyserial.so${LD_PRELOAD:+:$LD_PRELOAD}"
# System.Drawing hands its backslash paths to libgdiplus, which MONO_IOMAP does not reach: see stubs/gdipath.
export LD_PRELOAD="$STUBS/gdipath/libgdipath.so:$LD_PRELOAD"
# ... and a font the GC collects is not freed on the finalizer thread, where libgdiplus now and then frees it twice.
export MONO_CONFIG="$STUBS/gdipath/mono-config"
# The wireless receivers the Selbera.HID stand-in lists (one simulator endpoint "127.0.0.1:<port>" a line).
export SELBERA_HID_DEVICES="${SELBERA_HID_DEVICES:-$STUBS/devices/hid-devices.txt}"
# A native crash ends the process at once: Mono's crash report forks gdb, which hangs for ever where the crash
# happened inside malloc.
export MONO_DEBUG="no-gdb-backtrace${MONO_DEBUG:+,$MONO_DEBUG}"
