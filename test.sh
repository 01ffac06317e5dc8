#!/usr/bin/env bash
# Builds the library and runs its tests on Mono under a virtual display.
set -e
cd "$(dirname "$0")"
xvfb-run -a dotnet test tests
