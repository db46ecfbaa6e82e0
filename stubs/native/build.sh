#!/bin/sh
# Builds the native stand-ins (one C file each, see its top) into stubs/native/lib; the build
# copies them beside every assembly. A spelling of a DLL name that differs only in case is a
# library that loads the real one (dlsym finds the calls through it).
set -e
cd "$(dirname "$0")"
mkdir -p lib
so() { out=$1; shift; gcc -shared -fPIC -O1 -Wall -Wno-format-truncation -o "lib/$out" "$@" -Llib -Wl,--no-as-needed -Wl,-rpath,'$ORIGIN' -lpthread -ldl; }
alias_of() { gcc -shared -fPIC -x c /dev/null -o "lib/$1" -Llib -Wl,--no-as-needed -Wl,-rpath,'$ORIGIN' "-l$2"; }
so libcoredll.so coredll.c
alias_of CoreDll.dll coredll
so libScanner.so Scanner.c -lcoredll
so libM3System.so M3System.c
so libbbappapi.so bbappapi.c -lcoredll
alias_of BBAppApi.dll bbappapi
so libBBSysApi.so BBSysApi.c -lcoredll
alias_of BBSysapi.DLL BBSysApi
so libPM_DecodeApi.so PM_DecodeApi.c -lcoredll
so libReaderDllMobile.so ReaderDllMobile.c -lcoredll
so libScnApi32.so ScnApi32.c
so libBBWLanCE.so BBWLanCE.c
