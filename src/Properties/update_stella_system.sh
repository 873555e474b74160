#!/bin/sh
# Installs the system update (.bin) carried beside this script, then restarts.
cd "$(dirname "$0")" || exit 1
for BIN in *.bin; do
    sfupdate "$BIN" || exit 1
done
reboot
