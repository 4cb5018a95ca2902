#!/usr/bin/env bash
# The README's example of part 008's online upgrade (README, "The online upgrade (part 008)"): builds the example and
# the replacement upgrade server, publishes the example's edition, starts the server on 127.0.0.1 with it, and runs the
# example, which prints what came back.
#   bash examples/ClientUpgrade/run.sh [PORT]     the server's port (default 8091); the enterprise remoting uses PORT+1
set -euo pipefail
cd "$(dirname "$0")/../.."
PORT=${1:-8091}
dotnet build stubs/CenterServer/CenterServer.csproj -c Release -nologo -v q -clp:ErrorsOnly
dotnet build examples/ClientUpgrade/ClientUpgradeExample.csproj -c Release -nologo -v q -clp:ErrorsOnly
export MONO_IOMAP=all
WORK=$(mktemp -d)
SERVER=""
trap '[ -n "$SERVER" ] && kill $SERVER 2>/dev/null; rm -rf "$WORK"' EXIT
# The updater keeps its work folders under ApplicationData, which follows XDG_CONFIG_HOME.
export XDG_CONFIG_HOME="$WORK/config"
EXAMPLE=bin/Release/ClientUpgradeExample/ClientUpgradeExample.exe
mono $EXAMPLE publish "$WORK/editions"
mono bin/Release/CenterServer/CenterServer.exe --port "$PORT" --data "$WORK/center" --editions "$WORK/editions" >/dev/null &
SERVER=$!
for i in $(seq 1 50); do (echo > "/dev/tcp/127.0.0.1/$PORT") 2>/dev/null && break; sleep 0.2; done
mono $EXAMPLE run "$WORK/client" "http://127.0.0.1:$PORT/ClientUpgrade" $((PORT + 1))
