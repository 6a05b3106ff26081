# Sourced by test.sh and start.sh: installs what is missing, builds the program and the stand-ins.
set -euo pipefail
cd "$(dirname "${BASH_SOURCE[0]}")/.."

missing=()
command -v mono >/dev/null || missing+=(mono-complete)
command -v Xvfb >/dev/null || missing+=(xvfb)
command -v gcc >/dev/null || missing+=(gcc)
command -v openssl >/dev/null || missing+=(openssl)
ldconfig -p | grep libsqlite3.so.0 >/dev/null || missing+=(libsqlite3-0)
if [ ${#missing[@]} -gt 0 ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y "${missing[@]}"
fi

dotnet build src/BranoRia.csproj -c Release -nologo -v q
BIN=src/bin/Release/net48
# Stand-in for the Windows print spooler (stubs/winspool).
gcc -shared -fPIC -O2 -o "$BIN/libwinspool.Drv.so" stubs/winspool/winspool.c

# A virtual display where none is set.
if [ -z "${DISPLAY:-}" ]; then
    export DISPLAY=:99
    if ! { [ -e /tmp/.X99-lock ] && kill -0 "$(tr -d ' ' < /tmp/.X99-lock)" 2>/dev/null; }; then
        rm -f /tmp/.X99-lock /tmp/.X11-unix/X99
        Xvfb :99 -screen 0 1280x800x24 >/dev/null 2>&1 &
        sleep 2
    fi
fi
