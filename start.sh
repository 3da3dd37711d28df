#!/usr/bin/env bash
# Starts the program as on the handheld, on the current display, with the upload server's
# stand-in beside it on 127.0.0.1:${PT850_PORT:-8085}.
set -euo pipefail
cd "$(dirname "$0")"
exe=LogisticsSmart_PT850/bin/Debug/net48/LogisticsSmart_PT850.exe
server=stubs/UploadServer/bin/Debug/net48/UploadServer.exe
[ -e "$exe" ] && [ -e "$server" ] || { dotnet build LogisticsSmart_PT850 -v q -nologo && dotnet build stubs/UploadServer -v q -nologo; }
mkdir -p "/Program Files/Data" "/Program Files/LogisticsSmart_PT850" "${PT850_DEVICE:-/tmp/pt850-device}"
mono "$server" "${PT850_PORT:-8085}" stubs/UploadServer/files /tmp/pt850-uploads &
trap 'kill $!' EXIT
MONO_IOMAP=all mono "$exe"
