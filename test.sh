#!/usr/bin/env bash
# Builds the pty shim (stubs/ptyshim.c) and the example, and runs the tests on Mono under a virtual display.
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -o stubs/ptyshim.so stubs/ptyshim.c -ldl
dotnet build examples
LD_PRELOAD="$PWD/stubs/ptyshim.so" xvfb-run -a dotnet test tests
