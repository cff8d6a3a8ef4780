#!/bin/sh
# Stands in for plugging in a GSM modem: publishes the modem stand-in (modem.py) as a serial port,
# a pty linked at <link-path>, keeping its state in <state-folder>; prints socat's process id
# (kill it to unplug). Paths and options must not hold spaces, commas or colons (socat syntax).
# Usage: start.sh <link-path> <state-folder> [modem.py options, e.g. --pin 1234]
[ $# -ge 2 ] || { echo "usage: $0 <link-path> <state-folder> [options]" >&2; exit 2; }
link=$1 state=$2
shift 2
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$state/spool"
rm -f "$link"
opts=$*
socat PTY,link="$link",raw,echo=0 EXEC:"python3 $here/modem.py $state${opts:+ $opts}" </dev/null >/dev/null 2>>"$state/modem.log" &
echo $!
for i in 1 2 3 4 5 6 7 8 9 10 11 12 13 14 15 16 17 18 19 20; do
	[ -e "$link" ] && exit 0
	sleep 0.1
done
echo "no pty at $link, see $state/modem.log" >&2
exit 1
