#!/usr/bin/env bash
# Stand-in for the field device, which is not rebuilt here: socat sends every frame back as it came.
# Usage: echo-device.sh tcp PORT | udp PORT (both on 127.0.0.1) | com PATH (a pty linked at PATH)
case "$1" in
    tcp) exec socat TCP-LISTEN:"$2",bind=127.0.0.1,reuseaddr,fork PIPE ;;
    udp) exec socat UDP-LISTEN:"$2",bind=127.0.0.1,fork PIPE ;;
    com) exec socat pty,raw,echo=0,link="$2" PIPE ;;
    *) echo "usage: $0 tcp PORT | udp PORT | com PATH" >&2; exit 2 ;;
esac
