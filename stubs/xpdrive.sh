#!/bin/sh
# Stand-in for a Windows XP system drive: lays out the registry hive files where the program
# looks for them under Mono with MONO_IOMAP=all (the six system hives under /config, the
# profiles under $SystemDrive/Documents and Settings). The files hold nothing; only their sizes
# count. Needs write access to / (or SystemDrive set to a folder of your own for the profiles).
set -e
mkdir -p /config
truncate -s 262144 /config/Default
truncate -s 32768 /config/SAM
truncate -s 65536 /config/SECURITY
truncate -s 12582912 /config/Software
truncate -s 3145728 /config/System
truncate -s 1048576 /config/UserDiff
P="${SystemDrive}/Documents and Settings"
W="$P/LocalService/Local Settings/Application Data/Microsoft/Windows"
mkdir -p "$P/Administrator" "$W"
truncate -s 1310720 "$P/Administrator/NTUSER.DAT"
truncate -s 262144 "$P/LocalService/NTUSER.DAT"
truncate -s 8192 "$W/UsrClass.dat"
