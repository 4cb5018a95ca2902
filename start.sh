#!/usr/bin/env bash
# Starts the program as the business product starts it (see README, "Start the program"): builds, starts the
# replacement center on 127.0.0.1:8090, then the business product's start (stubs/BizModule/Start) runs
# BRIRITOR.DataManage.exe with the mode and the login of its software account; under Xvfb when there is no display.
#   bash start.sh                    normal start (InnerSystemMode, the serialized login of sale01)
#   bash start.sh OutterCVDLMode     an automatic-backup start (MD5 of the account)
set -euo pipefail
cd "$(dirname "$0")"
bash build.sh
export MONO_IOMAP=all
mkdir -p bin/center-data
mono bin/Release/CenterServer/CenterServer.exe --port 8090 --data bin/center-data --account sale01:sale01pw >/dev/null 2>&1 &
CENTER=$!
trap 'kill $CENTER 2>/dev/null || true' EXIT
if [ -n "${DISPLAY:-}" ]; then
  mono bin/Release/BRIRITOR.DataManage.Biz/BizStart.exe "$@"
else
  xvfb-run -a -s "-screen 0 1280x800x24" mono bin/Release/BRIRITOR.DataManage.Biz/BizStart.exe "$@"
fi
