STUBS = $(CURDIR)/stubs
LIBS = stubs/librecocmc7.so stubs/libuser32.so

.PHONY: test run

test: $(LIBS)
	dotnet build src
	LD_LIBRARY_PATH=$(STUBS) xvfb-run -a dotnet test tests

run: $(LIBS)
	dotnet build src
	LD_LIBRARY_PATH=$(STUBS) mono src/bin/Debug/net48/WindowsApplication1.exe

stubs/librecocmc7.so: stubs/recocmc7.c
	gcc -shared -fPIC -o $@ $<

stubs/libuser32.so: stubs/user32.c
	gcc -shared -fPIC -o $@ $< -lX11
