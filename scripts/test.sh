#!/usr/bin/env bash
# Builds the program, its stand-ins and the tests, then runs the tests under Mono.
source "$(dirname "${BASH_SOURCE[0]}")/build.sh"
dotnet build tests/BranoRia.Tests.csproj -c Release -nologo -v q
TBIN=tests/bin/Release/net48
cp "$BIN/libwinspool.Drv.so" "$TBIN/"

# A test certificate with its private key in CurrentUser\My (shared/platform.md), for the NFC-e signature.
if ! certmgr -list -c My 2>/dev/null | grep -q "BRANORIA TESTE"; then
    tmp=$(mktemp -d)
    openssl req -x509 -newkey rsa:2048 -nodes -keyout "$tmp/k.pem" -out "$tmp/c.pem" -days 3650 -subj "/CN=BRANORIA TESTE" 2>/dev/null
    openssl pkcs12 -export -inkey "$tmp/k.pem" -in "$tmp/c.pem" -out "$tmp/c.pfx" -passout pass:x \
        -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1
    openssl x509 -in "$tmp/c.pem" -outform der -out "$tmp/c.cer"
    certmgr -add -c My "$tmp/c.cer" >/dev/null
    certmgr -importKey -c -p x My "$tmp/c.pfx" >/dev/null
    rm -rf "$tmp"
fi

cd "$TBIN"
# In the runner's own AppDomain: Mono can hang unloading a test AppDomain.
status=0
LANG=pt_BR.UTF-8 timeout 900 mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe BranoRia.Tests.dll \
    -parallel none -noshadow -noappdomain | tee xunit.log || status=$?
# The plain closing line: N passed, N failed.
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' xunit.log |
    while read -r total errors failed skipped; do
        echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed, $skipped skipped"
    done
exit $status
