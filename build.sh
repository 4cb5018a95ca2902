#!/usr/bin/env bash
# Builds every part that is in the build so far and, with "test", runs all tests under Mono.
#   bash build.sh          build only
#   bash build.sh test     build, then run the xunit tests (Xvfb is started when there is no display,
#                          MariaDB on 127.0.0.1 when it is installed and not running)
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
# The parts in the build, in order of dependence (see README).
PARTS="BRIRITOR.Common BRIRITOR.NetLibrary BRIRITOR.Log BRIRITOR.Common.XmlEngine BRIRITOR.UStyle BRIRITOR.UStyle.Extend BRIRITOR.CysaRel BRIRITOR.ClientUpdate.Bll BRIRITOR.NetLibrary.Center2 BRIRITOR.DataManage.Bll BRIRITOR.DataBaseTool BRIRITOR.CysaRel.Forms BRIRITOR.CysaRel.Manage BRIRITOR.DataManage"
CONF=${CONF:-Release}
export MONO_IOMAP=all

for p in $PARTS; do
  dotnet build "$p/$p.csproj" -c "$CONF" -nologo -v q -clp:ErrorsOnly
done
# The stand-ins in stubs/ that run beside the program (see README).
dotnet build stubs/CenterServer/CenterServer.csproj -c "$CONF" -nologo -v q -clp:ErrorsOnly
dotnet build tests/BRIRITOR.Tests/BRIRITOR.Tests.csproj -c "$CONF" -nologo -v q -clp:ErrorsOnly -p:Parts="${PARTS// /%3B}"
[ "${1:-}" = test ] || exit 0

# MariaDB for the MySQL tests: a server on 127.0.0.1 with a test database.
if command -v mariadbd >/dev/null 2>&1 || [ -x /usr/sbin/mariadbd ]; then
  if ! mysqladmin ping >/dev/null 2>&1; then
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld 2>/dev/null || true
    (mysqld_safe --bind-address=127.0.0.1 >/dev/null 2>&1 &)
    for i in $(seq 1 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
  fi
  mysql -e "CREATE DATABASE IF NOT EXISTS briritor_test;
            CREATE USER IF NOT EXISTS 'briritor'@'127.0.0.1' IDENTIFIED BY 'briritor';
            CREATE USER IF NOT EXISTS 'briritor'@'localhost' IDENTIFIED BY 'briritor';
            GRANT ALL ON briritor_test.* TO 'briritor'@'127.0.0.1';
            GRANT ALL ON briritor_test.* TO 'briritor'@'localhost';"
  export BRIRITOR_TEST_MYSQL="Server=127.0.0.1;Port=3306;Database=briritor_test;Uid=briritor;Pwd=briritor;"
fi

# A display for the WinForms tests.
XPID=""
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :97 -screen 0 1280x800x24 >/dev/null 2>&1 & XPID=$!
  export DISPLAY=:97
  sleep 1
fi
trap '[ -n "$XPID" ] && kill $XPID 2>/dev/null || true' EXIT

PACKAGES=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
RUNNER="${PACKAGES%/}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
OUT="$ROOT/bin/$CONF/BRIRITOR.Tests"
set +e
mono "$RUNNER" "$OUT/BRIRITOR.Tests.dll" -parallel none -noshadow -xml "$OUT/results.xml" "${@:2}"
rc=$?
set -e
python3 - "$OUT/results.xml" <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    a = ET.parse(sys.argv[1]).getroot().find('assembly')
    print(f"Tests: {a.get('passed')} passed, {a.get('failed')} failed, {a.get('skipped')} skipped")
except Exception as e:
    print("Tests: no results (" + str(e) + ")")
PY
exit $rc
