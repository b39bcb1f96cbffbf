# make test: builds everything and runs the tests under Xvfb.
# make run [ARGS=minimized|simcheck]: builds and starts the program on $DISPLAY.
RUNNER = $(HOME)/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
PROGRAM = src/bin/Debug/net48

build:
	dotnet build tests/GuardMobile.Tests.csproj

test: build
	xvfb-run -a -s "-screen 0 1024x768x24" mono $(RUNNER) tests/bin/Debug/net48/GuardMobile.Tests.dll -parallel none -noshadow -appdomains denied

run:
	dotnet build src/GuardMobile.csproj
	cd $(PROGRAM) && mono GuardMobile.exe $(ARGS)

.PHONY: build test run
