#!/usr/bin/env bash
# Builds every part, installs the studio's machine key (installer stand-in) and runs every test under Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build All.slnx -nologo -v q
mono stubs/Installer/bin/Debug/Installer.exe "$(sed -n 's/.*ApplicationName = "\(.*\)";/\1/p' 001_DbForge/src/Program.cs)"
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# A home of its own keeps the studio's user settings (Mono's registry) apart from the person's.
home="$(mktemp -d)"
trap 'rm -rf "$home"' EXIT
HOME="$home" xvfb-run -a mono "$runner" tests/bin/Debug/Tests.exe -noshadow "$@"
