// Plain stand-in for the EPANET toolkit (Epanet2.dll): the node side of libEpanet2.so.
// Hands each EN* call on to epanet-js (EPANET's toolkit compiled to WebAssembly).
// One request a line on stdin: a JSON array [name, arg1, arg2, ...]; one answer a line on stdout:
// the toolkit's return code, then the out values, tab-separated.
// epanet-js works on an in-memory file system: the files the toolkit reads are copied in from disk
// under the same absolute path, and the files it writes are copied back to disk.
'use strict';
const fs = require('fs');
const path = require('path');
const readline = require('readline');

// Answers go out through the real stdout. What the engine prints to its console (the report, when
// no report file is named) never mixes with them: like the toolkit in a windowed program, it is
// shown nowhere.
const answerStream = process.stdout;
const answerWrite = process.stdout.write.bind(process.stdout);
process.stdout.write = () => true;
console.log = () => {};
console.info = () => {};

// epanet-js reports warnings (codes 1 to 99) through console.warn and throws on errors (100 and
// above): both are turned back into the toolkit's return code.
let warning = 0;
const originalWarn = console.warn;
console.warn = (...args) => {
  const m = /^epanet-js \(Warning (\d+)\)/.exec(String(args[0]));
  if (m) {
    warning = Number(m[1]);
  } else {
    originalWarn(...args);
  }
};

const { Workspace, Project } = require('epanet-js');

// Error codes of the toolkit for files it cannot open.
const ERR_INPUT_FILE = 302;
const ERR_REPORT_FILE = 303;
const ERR_OUTPUT_FILE = 304;
const ERR_HYD_FILE = 305;
const ERR_SAVE_FILE = 308;
const ERR_ARGUMENT = 250;

class ToolkitError extends Error {
  constructor(code, message) {
    super(message);
    this.code = code;
  }
}

let ws;
let FS;
let project;
// Disk paths of the files the open project writes (empty when not written).
let reportFile = '';
let outputFile = '';
let secondReportFile = '';
// Paths used in the in-memory file system since the last close.
const workspaceFiles = new Set();

// A path as the program hands it (Windows separators allowed, relative to the working folder)
// made absolute; the in-memory file system uses the same path.
function fullPath(name) {
  if (!name) {
    return '';
  }
  return path.resolve(process.cwd(), String(name).replace(/\\/g, '/'));
}

function prepareWorkspacePath(file) {
  FS.mkdirTree(path.dirname(file));
  workspaceFiles.add(file);
}

function workspaceFileExists(file) {
  return FS.analyzePath(file).exists;
}

function removeWorkspaceFile(file) {
  if (workspaceFileExists(file)) {
    FS.unlink(file);
  }
}

// The engine cannot run on an input file that is not there: the toolkit's own answer is given.
function checkInput(file) {
  if (!file || !fs.existsSync(file)) {
    throw new ToolkitError(ERR_INPUT_FILE, `cannot open input file ${file}`);
  }
}

function copyIn(file) {
  prepareWorkspacePath(file);
  removeWorkspaceFile(file);
  if (fs.existsSync(file)) {
    ws.writeFile(file, fs.readFileSync(file));
  }
}

function copyOut(file, errorCode) {
  if (!file || !workspaceFileExists(file)) {
    return;
  }
  try {
    fs.mkdirSync(path.dirname(file), { recursive: true });
    fs.writeFileSync(file, ws.readFile(file, 'binary'));
  } catch (e) {
    throw new ToolkitError(errorCode, e.message);
  }
}

function copyReportsOut() {
  copyOut(reportFile, ERR_REPORT_FILE);
  copyOut(secondReportFile, ERR_REPORT_FILE);
}

function clearWorkspace() {
  for (const file of workspaceFiles) {
    removeWorkspaceFile(file);
  }
  workspaceFiles.clear();
  reportFile = '';
  outputFile = '';
  secondReportFile = '';
}

const str = (value) => (value === null || value === undefined ? '' : String(value));

// Each handler returns the out values of the call (an array), or nothing.
const handlers = {
  ENepanet(inp, rpt, out) {
    const inputPath = fullPath(inp);
    const reportPath = fullPath(rpt);
    const outputPath = fullPath(out);
    checkInput(inputPath);
    copyIn(inputPath);
    if (reportPath) prepareWorkspacePath(reportPath);
    if (outputPath) prepareWorkspacePath(outputPath);
    // ENepanet runs on a project of its own, as the toolkit does.
    const run = new Project(ws);
    try {
      run.runProject(inputPath, reportPath, outputPath);
    } finally {
      copyOut(reportPath, ERR_REPORT_FILE);
      copyOut(outputPath, ERR_OUTPUT_FILE);
      for (const file of [inputPath, reportPath, outputPath]) {
        if (file) removeWorkspaceFile(file);
      }
    }
  },
  ENopen(inp, rpt, out) {
    clearWorkspace();
    const inputPath = fullPath(inp);
    reportFile = fullPath(rpt);
    outputFile = fullPath(out);
    checkInput(inputPath);
    copyIn(inputPath);
    if (reportFile) prepareWorkspacePath(reportFile);
    if (outputFile) prepareWorkspacePath(outputFile);
    try {
      project.open(inputPath, reportFile, outputFile);
    } finally {
      // The input errors are in the report: it is on disk even if the program does not close.
      copyReportsOut();
    }
  },
  ENclose() {
    try {
      project.close();
      copyReportsOut();
      copyOut(outputFile, ERR_OUTPUT_FILE);
    } finally {
      clearWorkspace();
    }
  },
  ENgetnodeindex: (id) => [project.getNodeIndex(str(id))],
  ENgetnodeid: (index) => [project.getNodeId(index)],
  ENgetnodetype: (index) => [project.getNodeType(index)],
  ENgetnodevalue: (index, code) => [project.getNodeValue(index, code)],
  ENgetlinkindex: (id) => [project.getLinkIndex(str(id))],
  ENgetlinkid: (index) => [project.getLinkId(index)],
  ENgetlinktype: (index) => [project.getLinkType(index)],
  ENgetlinknodes(index) {
    const nodes = project.getLinkNodes(index);
    return [nodes.node1, nodes.node2];
  },
  ENgetlinkvalue: (index, code) => [project.getLinkValue(index, code)],
  ENgetpatternindex: (id) => [project.getPatternIndex(str(id))],
  ENgetpatternid: (index) => [project.getPatternId(index)],
  ENgetpatternlen: (index) => [project.getPatternLength(index)],
  ENgetpatternvalue: (index, period) => [project.getPatternValue(index, period)],
  ENgetcontrol(index) {
    const c = project.getControl(index);
    return [c.type, c.linkIndex, c.setting, c.nodeIndex, c.level];
  },
  ENgetcount: (code) => [project.getCount(code)],
  ENgetoption: (code) => [project.getOption(code)],
  ENgettimeparam: (code) => [project.getTimeParameter(code)],
  ENgetflowunits: () => [project.getFlowUnits()],
  ENgetqualtype() {
    const q = project.getQualityType();
    return [q.qualType, q.traceNode];
  },
  ENgetversion: () => [ws.version],
  ENsetcontrol: (index, type, link, setting, node, level) =>
    project.setControl(index, type, link, setting, node, level),
  ENsetnodevalue: (index, code, value) => project.setNodeValue(index, code, value),
  ENsetlinkvalue: (index, code, value) => project.setLinkValue(index, code, value),
  ENaddpattern: (id) => project.addPattern(str(id)),
  ENsetpattern: (index, values) => project.setPattern(index, values),
  ENsetpatternvalue: (index, period, value) => project.setPatternValue(index, period, value),
  ENsetqualtype: (code, chemName, chemUnits, traceNode) =>
    project.setQualityType(code, str(chemName), str(chemUnits), str(traceNode)),
  ENsettimeparam: (code, value) => project.setTimeParameter(code, value),
  ENsetoption: (code, value) => project.setOption(code, value),
  ENsavehydfile(name) {
    const file = fullPath(name);
    prepareWorkspacePath(file);
    project.saveHydFile(file);
    copyOut(file, ERR_HYD_FILE);
  },
  ENusehydfile(name) {
    const file = fullPath(name);
    copyIn(file);
    project.useHydFile(file);
  },
  ENsolveH: () => project.solveH(),
  ENopenH: () => project.openH(),
  ENinitH: (flag) => project.initH(flag),
  ENrunH: () => [project.runH()],
  ENnextH: () => [project.nextH()],
  ENcloseH: () => project.closeH(),
  ENsolveQ: () => project.solveQ(),
  ENopenQ: () => project.openQ(),
  ENinitQ: (flag) => project.initQ(flag),
  ENrunQ: () => [project.runQ()],
  ENnextQ: () => [project.nextQ()],
  ENstepQ: () => [project.stepQ()],
  ENcloseQ: () => project.closeQ(),
  ENsaveH() {
    project.saveH();
    copyOut(outputFile, ERR_OUTPUT_FILE);
  },
  ENsaveinpfile(name) {
    const file = fullPath(name);
    prepareWorkspacePath(file);
    project.saveInpFile(file);
    copyOut(file, ERR_SAVE_FILE);
  },
  ENreport() {
    project.report();
    copyReportsOut();
  },
  ENresetreport() {
    project.resetReport();
    secondReportFile = '';
  },
  ENsetreport(command) {
    let text = str(command);
    // FILE "name" sends the next report to a file of its own: it is written in the workspace under
    // the full path and copied to disk after ENreport.
    const m = /^\s*FILE\s+(.+?)\s*$/i.exec(text);
    if (m) {
      secondReportFile = fullPath(m[1].replace(/^"(.*)"$/, '$1'));
      prepareWorkspacePath(secondReportFile);
      text = `FILE "${secondReportFile}"`;
    }
    project.setReport(text);
  },
  ENsetstatusreport: (level) => project.setStatusReport(level),
  ENgeterror: (code) => [ws.getError(code)],
  ENwriteline: (line) => project.writeLine(str(line)),
};

function clean(value) {
  return String(value).replace(/[\t\r\n]/g, ' ');
}

function answer(request) {
  warning = 0;
  let code = 0;
  let values = [];
  try {
    const [name, ...args] = JSON.parse(request);
    const handler = handlers[name];
    if (!handler) {
      throw new ToolkitError(ERR_ARGUMENT, `unknown function ${name}`);
    }
    values = handler(...args) || [];
    code = warning;
  } catch (e) {
    const m = /^EPANET Error (\d+)/.exec(e && e.message);
    if (m) {
      code = Number(m[1]);
    } else if (e instanceof ToolkitError) {
      code = e.code;
    } else {
      code = ERR_ARGUMENT;
      console.error(`Epanet2 stand-in: ${e && e.stack ? e.stack : e}`);
    }
  }
  return [code, ...values].map(clean).join('\t') + '\n';
}

(async () => {
  ws = new Workspace();
  await ws.loadModule();
  FS = ws._FS;
  project = new Project(ws);
  const lines = readline.createInterface({ input: process.stdin, terminal: false });
  lines.on('line', (line) => {
    answerWrite(answer(line));
  });
  lines.on('close', () => {
    answerStream.end();
    process.exit(0);
  });
})().catch((e) => {
  console.error(`Epanet2 stand-in: cannot load epanet-js: ${e && e.stack ? e.stack : e}`);
  process.exit(1);
});
