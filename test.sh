#!/usr/bin/env bash
# Builds both parts, the stand-ins and the tests, then runs the tests under Mono in Xvfb with
# openbox, installing what the machine lacks.
set -euo pipefail
cd "$(dirname "$0")"
need=()
for tool in mono:mono-devel xvfb-run:xvfb xauth:xauth openbox:openbox xdotool:xdotool xwininfo:x11-utils gcc:gcc; do
  command -v "${tool%%:*}" >/dev/null || need+=("${tool#*:}")
done
[ -e /usr/lib/mono/4.5/System.Windows.Forms.dll ] || need+=(libmono-system-windows-forms4.0-cil)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}"
fi
dotnet build tests/LogisticsSmart_PT850.Tests -v q -nologo
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner=${packages%/}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe
export MONO_IOMAP=all PT850_DEVICE=${PT850_DEVICE:-/tmp/pt850-device}
set +e
xvfb-run -a -s "-screen 0 640x480x24" bash -c '
  openbox & sleep 1
  mono "$0" tests/LogisticsSmart_PT850.Tests/bin/Debug/net48/LogisticsSmart_PT850.Tests.dll -noshadow -appdomains denied
  code=$?; kill %1; exit $code' "$runner" | tee /tmp/pt850-tests.log
code=${PIPESTATUS[0]}
set -e
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' /tmp/pt850-tests.log |
  while read -r total errors failed skipped; do echo "$((total - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"; done
exit "$code"
