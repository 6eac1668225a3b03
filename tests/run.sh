#!/usr/bin/env bash
# The README's test command. Builds the program and the tests, then runs the tests (xunit, one at a
# time) under Xvfb with the program's data in a new temporary folder.
# Mono's Windows Forms keeps state across the tests of one process, and now and then a test is
# caught by what an earlier one left (an await that never comes back, a form that does not close)
# or the test host crashes in a finalizer. So a test that failed, or did not run because the host
# crashed, runs once more in a process of its own, and that result counts.
set -uo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
log="$(mktemp)"
# Sounds go to the null device (stubs/null-audio.conf): without a sound device, each sound would
# keep a processor busy for good, and the starved thread pool would stall the later tests.
export ALSA_CONFIG_PATH="/usr/share/alsa/alsa.conf:$PWD/stubs/null-audio.conf"

run() {
    XDG_DATA_HOME="$(mktemp -d)" xvfb-run -a -s "-screen 0 1600x1000x24" \
        dotnet test tests/VideoScaler.Tests "$@" --logger "console;verbosity=normal"
}

# The test methods (a theory's cases share one) that the log lists after the word.
methods() { sed -nE "s/^\s+$1 (VideoScaler\.Tests\.[A-Za-z0-9_.]+).*/\1/p" "$2" | sort -u; }

run 2>&1 | tee "$log"
[ "${PIPESTATUS[0]}" = 0 ] && exit 0

dotnet test tests/VideoScaler.Tests --no-build --list-tests > "$log.all" 2>&1
all=$(sed -nE 's/^\s+(VideoScaler\.Tests\.[A-Za-z0-9_.]+).*/\1/p' "$log.all" | sort -u)
again=$( (comm -23 <(echo "$all") <(methods Passed "$log"); methods Failed "$log") | grep . | sort -u)
[ -n "$again" ] || exit 1

status=0
for test in $again; do
    echo "=== Again, in a process of its own: $test"
    run --no-build --filter "FullyQualifiedName=$test" || status=1
done
exit $status
